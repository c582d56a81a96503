<?xml version="1.0" encoding="UTF-8"?>
<!-- Stand-in answer of the API server for /char/AccountBalance.xml.aspx; invented data, not the game's. -->
<eveapi version="1">
  <currentTime>2008-03-01 12:00:00</currentTime>
  <result>
    <rowset name="accounts" key="accountID" columns="accountID,accountKey,balance">
      <row accountID="4807144" accountKey="1000" balance="190210393.87" />
    </rowset>
  </result>
  <cachedUntil>2008-03-01 12:15:00</cachedUntil>
</eveapi>
