<?xml version="1.0" encoding="UTF-8"?>
<!-- Stand-in answer of the API server for /char/WalletTransactions.xml.aspx; invented data, not the game's. -->
<eveapi version="1">
  <currentTime>2008-03-01 12:00:00</currentTime>
  <result>
    <rowset name="transactions" key="transactionID" columns="transactionDateTime,transactionID,quantity,typeName,typeID,price,clientID,clientName,characterID,characterName,stationID,stationName,transactionType">
      <row transactionDateTime="2008-02-29 16:54:00" transactionID="661924211" quantity="5" typeName="Heavy Missile Launcher I" typeID="501" price="100.50" clientID="150337897" clientName="Bob" characterID="150267069" characterName="Mary" stationID="60003760" stationName="Jita IV - Moon 4" transactionType="sell" />
      <row transactionDateTime="2008-02-28 11:02:00" transactionID="661800001" quantity="10000" typeName="Tritanium" typeID="34" price="2.75" clientID="150302299" clientName="Marcus" characterID="150267069" characterName="Mary" stationID="60004588" stationName="Rens VI - Moon 8" transactionType="buy" />
    </rowset>
  </result>
  <cachedUntil>2008-03-01 13:00:00</cachedUntil>
</eveapi>
