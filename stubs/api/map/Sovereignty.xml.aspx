<?xml version="1.0" encoding="UTF-8"?>
<!-- Stand-in answer of the API server for /map/Sovereignty.xml.aspx; invented data, not the game's. -->
<eveapi version="1">
  <currentTime>2008-03-01 12:00:00</currentTime>
  <result>
    <rowset name="solarSystems" key="solarSystemID" columns="solarSystemID,allianceID,constellationSovereignty,sovereigntyLevel,factionID,solarSystemName">
      <row solarSystemID="30000001" allianceID="0" constellationSovereignty="0" sovereigntyLevel="0" factionID="500007" solarSystemName="Tanoo" />
      <row solarSystemID="30000480" allianceID="824518128" constellationSovereignty="0" sovereigntyLevel="2" factionID="0" solarSystemName="4-07MU" />
      <row solarSystemID="30000481" allianceID="824518128" constellationSovereignty="1" sovereigntyLevel="4" factionID="0" solarSystemName="Q-02UL" />
    </rowset>
  </result>
  <cachedUntil>2008-03-01 13:00:00</cachedUntil>
</eveapi>
