<?xml version="1.0" encoding="UTF-8"?>
<!-- Stand-in answer of the API server for /corp/WalletTransactions.xml.aspx; invented data, not the game's. -->
<eveapi version="1">
  <currentTime>2008-03-01 12:00:00</currentTime>
  <result>
    <rowset name="transactions" key="transactionID" columns="transactionDateTime,transactionID,quantity,typeName,typeID,price,clientID,clientName,characterID,characterName,stationID,stationName,transactionType">
      <row transactionDateTime="2008-02-27 10:00:00" transactionID="660000100" quantity="2" typeName="Control Tower" typeID="12235" price="100000000.00" clientID="150337897" clientName="Bob" characterID="150267069" characterName="Mary" stationID="60003760" stationName="Jita IV - Moon 4" transactionType="buy" />
      <row transactionDateTime="2008-02-26 18:30:00" transactionID="660000050" quantity="40" typeName="Helium Fuel Block" typeID="4247" price="15000.00" clientID="150302299" clientName="Marcus" characterID="150302299" characterName="Marcus" stationID="60003760" stationName="Jita IV - Moon 4" transactionType="sell" />
    </rowset>
  </result>
  <cachedUntil>2008-03-01 13:00:00</cachedUntil>
</eveapi>
