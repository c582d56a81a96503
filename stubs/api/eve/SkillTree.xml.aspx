<?xml version="1.0" encoding="UTF-8"?>
<!-- Stand-in answer of the API server for /eve/SkillTree.xml.aspx; invented data, not the game's. -->
<eveapi version="1">
  <currentTime>2008-03-01 12:00:00</currentTime>
  <result>
    <rowset name="skillGroups" key="groupID" columns="groupName,groupID">
      <row groupName="Corporation Management" groupID="266">
        <rowset name="skills" key="typeID" columns="typeName,groupID,typeID">
          <row typeName="Anchoring" groupID="266" typeID="11584">
            <description>Skill at anchoring deployables.</description>
            <rank>3</rank>
            <rowset name="requiredSkills" key="typeID" columns="typeID,skillLevel">
              <row typeID="3363" skillLevel="2" />
              <row typeID="3359" skillLevel="3" />
            </rowset>
            <requiredAttributes>
              <primaryAttribute>memory</primaryAttribute>
              <secondaryAttribute>charisma</secondaryAttribute>
            </requiredAttributes>
            <rowset name="skillBonusCollection" key="bonusType" columns="bonusType,bonusValue">
              <row bonusType="canNotBeTrainedOnTrial" bonusValue="1" />
              <row bonusType="anchoringDelayBonus" bonusValue="-5" />
            </rowset>
          </row>
          <row typeName="CEO Training" groupID="266" typeID="3369">
            <description>Basic corporation operation.</description>
            <rank>2</rank>
            <rowset name="requiredSkills" key="typeID" columns="typeID,skillLevel">
              <row typeID="3363" skillLevel="1" />
              <row typeID="3359" skillLevel="1" />
            </rowset>
            <requiredAttributes>
              <primaryAttribute>charisma</primaryAttribute>
              <secondaryAttribute>willpower</secondaryAttribute>
            </requiredAttributes>
            <rowset name="skillBonusCollection" key="bonusType" columns="bonusType,bonusValue">
              <row bonusType="corporationMemberLimit" bonusValue="20" />
              <row bonusType="maxMembers" bonusValue="10" />
            </rowset>
          </row>
        </rowset>
      </row>
      <row groupName="Science" groupID="270">
        <rowset name="skills" key="typeID" columns="typeName,groupID,typeID">
          <row typeName="Science" groupID="270" typeID="3402">
            <description>Basic understanding of scientific principles.</description>
            <rank>1</rank>
            <rowset name="requiredSkills" key="typeID" columns="typeID,skillLevel">
              <row typeID="3377" skillLevel="1" />
              <row typeID="3378" skillLevel="2" />
            </rowset>
            <requiredAttributes>
              <primaryAttribute>intelligence</primaryAttribute>
              <secondaryAttribute>memory</secondaryAttribute>
            </requiredAttributes>
            <rowset name="skillBonusCollection" key="bonusType" columns="bonusType,bonusValue">
              <row bonusType="researchGangSizeBonus" bonusValue="2" />
              <row bonusType="scienceBonus" bonusValue="5" />
            </rowset>
          </row>
          <row typeName="Research" groupID="270" typeID="3403">
            <description>Skill at researching blueprints.</description>
            <rank>1</rank>
            <rowset name="requiredSkills" key="typeID" columns="typeID,skillLevel">
              <row typeID="3402" skillLevel="5" />
              <row typeID="3377" skillLevel="3" />
            </rowset>
            <requiredAttributes>
              <primaryAttribute>intelligence</primaryAttribute>
              <secondaryAttribute>memory</secondaryAttribute>
            </requiredAttributes>
            <rowset name="skillBonusCollection" key="bonusType" columns="bonusType,bonusValue">
              <row bonusType="blueprintResearchTimeBonus" bonusValue="-5" />
              <row bonusType="researchSlotBonus" bonusValue="1" />
            </rowset>
          </row>
        </rowset>
      </row>
    </rowset>
  </result>
  <cachedUntil>2008-03-02 12:00:00</cachedUntil>
</eveapi>
