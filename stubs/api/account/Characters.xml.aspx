<?xml version="1.0" encoding="UTF-8"?>
<!-- Stand-in answer of the API server for /account/Characters.xml.aspx; invented data, not the game's. -->
<eveapi version="1">
  <currentTime>2008-03-01 12:00:00</currentTime>
  <result>
    <rowset name="characters" key="characterID" columns="name,characterID,corporationName,corporationID">
      <row name="Mary" characterID="150267069" corporationName="Starbase Anchoring Corp" corporationID="150279367" />
      <row name="Marcus" characterID="150302299" corporationName="Marcus Corp" corporationID="150333466" />
    </rowset>
  </result>
  <cachedUntil>2008-03-01 13:00:00</cachedUntil>
</eveapi>
