<?xml version="1.0" encoding="UTF-8"?>
<!-- Stand-in answer of the API server for /char/WalletJournal.xml.aspx; invented data, not the game's. -->
<eveapi version="1">
  <currentTime>2008-03-01 12:00:00</currentTime>
  <result>
    <rowset name="entries" key="refID" columns="date,refID,refTypeID,ownerName1,ownerID1,ownerName2,ownerID2,argName1,argID1,amount,balance,reason">
      <row date="2008-02-29 16:55:00" refID="1578932679" refTypeID="54" ownerName1="Mary" ownerID1="150267069" ownerName2="Secure Commerce Commission" ownerID2="1000132" argName1="" argID1="0" amount="-8396.99" balance="190210393.87" reason="" />
      <row date="2008-02-29 16:54:00" refID="1578932470" refTypeID="2" ownerName1="Bob" ownerID1="150337897" ownerName2="Mary" ownerID2="150267069" argName1="Jita IV - Moon 4" argID1="60003760" argName2="Tritanium" argID2="34" amount="120000.00" balance="190218790.86" reason="" />
      <row date="2008-02-28 09:11:00" refID="1577700012" refTypeID="10" ownerName1="Marcus" ownerID1="150302299" ownerName2="Mary" ownerID2="150267069" amount="5000.50" balance="190098790.86" reason="For the fuel" />
    </rowset>
  </result>
  <cachedUntil>2008-03-01 12:15:00</cachedUntil>
</eveapi>
