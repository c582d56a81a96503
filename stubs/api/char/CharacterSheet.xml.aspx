<?xml version="1.0" encoding="UTF-8"?>
<!-- Stand-in answer of the API server for /char/CharacterSheet.xml.aspx; invented data, not the game's. -->
<eveapi version="1">
  <currentTime>2008-03-01 12:00:00</currentTime>
  <result>
    <characterID>150267069</characterID>
    <name>Mary</name>
    <race>Caldari</race>
    <bloodLine>Civire</bloodLine>
    <gender>Female</gender>
    <corporationName>Starbase Anchoring Corp</corporationName>
    <corporationID>150279367</corporationID>
    <balance>190210393.87</balance>
    <attributeEnhancers>
      <memoryBonus>
        <augmentatorName>Memory Augmentation - Basic</augmentatorName>
        <augmentatorValue>3</augmentatorValue>
      </memoryBonus>
      <intelligenceBonus>
        <augmentatorName>Neural Boost - Standard</augmentatorName>
        <augmentatorValue>4</augmentatorValue>
      </intelligenceBonus>
    </attributeEnhancers>
    <attributes>
      <intelligence>6</intelligence>
      <memory>4</memory>
      <charisma>7</charisma>
      <perception>12</perception>
      <willpower>10</willpower>
    </attributes>
    <rowset name="skills" key="typeID" columns="typeID,skillpoints,level">
      <row typeID="3431" skillpoints="8000" level="3" />
      <row typeID="3413" skillpoints="256000" level="5" />
      <row typeID="21059" skillpoints="500" level="1" />
    </rowset>
  </result>
  <cachedUntil>2008-03-01 13:00:00</cachedUntil>
</eveapi>
