<?xml version="1.0" encoding="UTF-8"?>
<!-- Stand-in answer of the API server for /char/SkillInTraining.xml.aspx; invented data, not the game's. -->
<eveapi version="1">
  <currentTime>2008-03-01 12:00:00</currentTime>
  <result>
    <trainingEndTime>2008-03-02 04:32:15</trainingEndTime>
    <trainingStartTime>2008-02-28 08:10:04</trainingStartTime>
    <trainingTypeID>3305</trainingTypeID>
    <trainingStartSP>24243</trainingStartSP>
    <trainingDestinationSP>45255</trainingDestinationSP>
    <trainingToLevel>4</trainingToLevel>
    <skillInTraining>1</skillInTraining>
  </result>
  <cachedUntil>2008-03-01 12:15:00</cachedUntil>
</eveapi>
