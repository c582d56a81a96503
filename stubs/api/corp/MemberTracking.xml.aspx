<?xml version="1.0" encoding="UTF-8"?>
<!-- Stand-in answer of the API server for /corp/MemberTracking.xml.aspx; invented data, not the game's. -->
<eveapi version="1">
  <currentTime>2008-03-01 12:00:00</currentTime>
  <result>
    <rowset name="members" key="characterID" columns="characterID,name,startDateTime,baseID,base,title,logonDateTime,logoffDateTime,locationID,location,shipTypeID,shipType,roles,grantableRoles">
      <row characterID="150267069" name="Mary" startDateTime="2007-06-16 21:36:00" baseID="60003760" base="Jita IV - Moon 4" title="CEO" logonDateTime="2008-03-01 10:00:00" logoffDateTime="2008-03-01 11:30:00" locationID="30000142" location="Jita" shipTypeID="670" shipType="Capsule" roles="9223372036854775807" grantableRoles="0" />
      <row characterID="150302299" name="Marcus" startDateTime="2007-07-01 12:00:00" baseID="0" base="" title="Director" logonDateTime="2008-02-28 19:00:00" logoffDateTime="2008-02-28 23:45:00" locationID="60003760" location="Jita IV - Moon 4" shipTypeID="587" shipType="Rifter" roles="1" grantableRoles="1" />
    </rowset>
  </result>
  <cachedUntil>2008-03-01 18:00:00</cachedUntil>
</eveapi>
