<?xml version="1.0" encoding="UTF-8"?>
<!-- Stand-in answer of the API server for /corp/AccountBalance.xml.aspx; invented data, not the game's. -->
<eveapi version="1">
  <currentTime>2008-03-01 12:00:00</currentTime>
  <result>
    <rowset name="accounts" key="accountID" columns="accountID,accountKey,balance">
      <row accountID="5600001" accountKey="1000" balance="40000000.00" />
      <row accountID="5600002" accountKey="1001" balance="2500000.50" />
      <row accountID="5600003" accountKey="1002" balance="0.00" />
    </rowset>
  </result>
  <cachedUntil>2008-03-01 12:15:00</cachedUntil>
</eveapi>
