<?xml version="1.0" encoding="UTF-8"?>
<!-- Stand-in answer of the API server for /eve/RefTypes.xml.aspx; invented data, not the game's. -->
<eveapi version="1">
  <currentTime>2008-03-01 12:00:00</currentTime>
  <result>
    <rowset name="refTypes" key="refTypeID" columns="refTypeID,refTypeName">
      <row refTypeID="0" refTypeName="Undefined" />
      <row refTypeID="1" refTypeName="Player Trading" />
      <row refTypeID="2" refTypeName="Market Transaction" />
      <row refTypeID="10" refTypeName="Player Donation" />
    </rowset>
  </result>
  <cachedUntil>2008-03-02 12:00:00</cachedUntil>
</eveapi>
