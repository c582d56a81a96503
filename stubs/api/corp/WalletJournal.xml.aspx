<?xml version="1.0" encoding="UTF-8"?>
<!-- Stand-in answer of the API server for /corp/WalletJournal.xml.aspx; invented data, not the game's. -->
<eveapi version="1">
  <currentTime>2008-03-01 12:00:00</currentTime>
  <result>
    <rowset name="entries" key="refID" columns="date,refID,refTypeID,ownerName1,ownerID1,ownerName2,ownerID2,argName1,argID1,amount,balance,reason">
      <row date="2008-02-27 01:49:00" refID="1575345222" refTypeID="37" ownerName1="Starbase Anchoring Corp" ownerID1="150279367" ownerName2="Mary" ownerID2="150267069" argName1="Mary" argID1="150267069" amount="-1000000.00" balance="40000000.00" reason="Payout" />
      <row date="2008-02-26 22:10:00" refID="1575111111" refTypeID="10" ownerName1="Marcus" ownerID1="150302299" ownerName2="Starbase Anchoring Corp" ownerID2="150279367" argName1="" argID1="0" amount="41000000.00" balance="41000000.00" reason="Start-up capital" />
    </rowset>
  </result>
  <cachedUntil>2008-03-01 12:15:00</cachedUntil>
</eveapi>
