/*
 * Turns elements of an XML API response into serializable objects that callers can only read:
 * skills and skill groups, character sheets, skill training state, character info, corporation
 * member tracking, wallet journal entries and solar systems. Each class has an internal
 * constructor that takes one XmlElement, reads its attributes or child elements into private
 * fields, and exposes them through get-only properties. SkillGroup and CharacterSheet build their
 * contained objects by constructing one per child row. Attribute names are turned into the
 * Attribute enum through EveAPI.GetAttribute. A missing attribute or child element leaves a null
 * that throws NullReferenceException, and text that won't parse throws FormatException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Eve.API {
	[Serializable]
	public enum Attribute { Perception = 1, Willpower, Charisma, Memory, Intelligence };

	[Serializable]
	public struct NameId {public string Name; public int Id;}

	[Serializable]
	public class Skill {
		NameId type = new NameId();
		int groupId;
		string description;
		int rank;
		Attribute primaryAttribute, secondaryAttribute;
		/// <summary>
		/// Maps each required skill's type ID to the level needed; Add throws ArgumentException if
		/// the same type ID appears twice.
		/// </summary>
		Dictionary<int, int> requiredSkills = new Dictionary<int, int>();
		/// <summary>
		/// Keyed by bonusType, so a repeated bonusType in the XML throws ArgumentException.
		/// </summary>
		Dictionary<string, string> bonuses = new Dictionary<string, string>();

		#region Properties
		public string Name {get {return type.Name;}}
		public int GroupId {get {return groupId;}}
		public int TypeId {get {return type.Id;}}
		public string Description {get {return description;}}
		public Attribute PrimaryAttribute {get {return primaryAttribute;}}
		public Attribute SecondaryAttribute {get {return secondaryAttribute;}}
		public Dictionary<string,string> Bonuses {get {return bonuses;}}
		public Dictionary<int,int> RequiredSkills {get {return requiredSkills;}}
		#endregion

		internal Skill (XmlElement skill) {
			type.Name = skill.Attributes["typeName"].Value;
			groupId = int.Parse(skill.Attributes["groupID"].Value);
			type.Id = int.Parse(skill.Attributes["typeID"].Value);
			description = skill["description"].InnerText;
			rank = int.Parse(skill["rank"].InnerText);
			primaryAttribute = EveAPI.GetAttribute(skill["requiredAttributes"]["primaryAttribute"].InnerText);
			secondaryAttribute = EveAPI.GetAttribute(skill["requiredAttributes"]["secondaryAttribute"].InnerText);
			// GetElementsByTagName matches rowsets at any depth below the skill element; rowsets
			// with names other than the two checked here are ignored.
			foreach (XmlElement set in skill.GetElementsByTagName("rowset")) {
				if (set.Attributes["name"].Value == "requiredSkills") {
					// The foreach casts every child to XmlElement, so each child of the rowset
					// must be an element.
					foreach (XmlElement rs in set.ChildNodes) {
						requiredSkills.Add(int.Parse(rs.Attributes["typeID"].Value), int.Parse(rs.Attributes["skillLevel"].Value));
					}
				} else if (set.Attributes["name"].Value == "skillBonusCollection") {
					foreach (XmlElement bon in set.ChildNodes) {
						bonuses.Add(bon.Attributes["bonusType"].Value, bon.Attributes["bonusValue"].Value);
					}
				}
			}
		}
	}

	[Serializable]
	public class SkillGroup {
		NameId group = new NameId();
		List<Skill> skills = new List<Skill>();

		/// <summary>
		/// Returns a copy of the struct, so setting fields on the result does not change this
		/// group.
		/// </summary>
		public NameId Group {get {return group;}}
		public List<Skill> Skills {get {return skills;}}

		internal SkillGroup (XmlElement sg) {
			group.Name = sg.Attributes["groupName"].Value;
			group.Id = int.Parse(sg.Attributes["groupID"].Value);
			// The indexer picks the first child element named rowset; if there is none it is null
			// and the loop throws.
			foreach (XmlElement skill in sg["rowset"].ChildNodes) {
				// the rowset may contain empty rows
				if (!skill.IsEmpty) skills.Add(new Skill(skill));
			}
		}
	}

	[Serializable]
	public class CharacterSheet {
		[Serializable]
		public class Implant {
			Attribute attribute;
			string attributeName;
			string name;
			int value;

			public Attribute Attribute {get {return attribute;}}
			public string AttributeName {get {return attributeName;}}
			public string Name {get {return name;}}
			public int Value {get {return value;}}

			internal Implant (XmlElement aug) {
				// The attribute name comes from the element's own name with every case-sensitive
				// "Bonus" removed, so an element named memoryBonus gives "memory".
				attributeName = aug.Name.Replace("Bonus","");
				attribute = EveAPI.GetAttribute(attributeName);
				name = aug["augmentatorName"].InnerText;
				value = int.Parse(aug["augmentatorValue"].InnerText);
			}
		}

		[Serializable]
		public class Skill {
			int typeId;
			int level;
			int skillPoints;

			public int TypeId {get {return typeId;}}
			public int Level {get {return level;}}
			public int SkillPoints {get {return skillPoints;}}
			
			internal Skill (XmlElement skill) {
				typeId = int.Parse(skill.Attributes["typeID"].Value);
				level = int.Parse(skill.Attributes["level"].Value);
				skillPoints = int.Parse(skill.Attributes["skillpoints"].Value);
			}
		}

		long characterId;
		string name;
		string race;
		string bloodline;
		string gender;
		string corporationName;
		long corporationId;
		double balance;
		List<Implant> attributeEnhancers = new List<Implant>();
		/// <summary>
		/// Keyed by the enum value that EveAPI.GetAttribute returns for each child element's name.
		/// </summary>
		Dictionary<Attribute, int> attributes = new Dictionary<Attribute, int>();
		List<Skill> skills = new List<Skill>();

		#region Properties
		public long CharacterId {get {return characterId;}}
		public string Name {get {return name;}}
		public string Race {get {return race;}}
		public string Bloodline {get {return bloodline;}}
		public string Gender {get {return gender;}}
		public string CorporationName {get {return corporationName;}}
		public long CorporationId {get {return corporationId;}}
		public double WalletBalance {get {return balance;}}
		public List<Implant> Implants {get {return attributeEnhancers;}}
		public Dictionary<Attribute, int> Attributes {get {return attributes;}}
		public List<Skill> Skills {get {return skills;}}
		#endregion

		
		internal CharacterSheet (XmlElement cs) {
			characterId = long.Parse(cs["characterID"].InnerText);
			name = cs["name"].InnerText;
			race = cs["race"].InnerText;
			bloodline = cs["bloodLine"].InnerText;
			gender = cs["gender"].InnerText;
			corporationName = cs["corporationName"].InnerText;
			corporationId = long.Parse(cs["corporationID"].InnerText);
			// Parsed in the invariant culture the service writes, whatever the machine's locale.
			balance = double.Parse(cs["balance"].InnerText, CultureInfo.InvariantCulture);
			foreach (XmlElement aug in cs["attributeEnhancers"].ChildNodes) {
				attributeEnhancers.Add(new Implant(aug));
			}
			foreach (XmlElement att in cs["attributes"].ChildNodes) {
				// Indexer assignment rather than Add, so a repeated attribute element overwrites
				// the earlier value instead of throwing.
				attributes[EveAPI.GetAttribute(att.Name)] = int.Parse(att.InnerText);
			}
			// Only rowsets named skills are read, at any depth of the sheet; each row becomes the
			// nested CharacterSheet.Skill, not the top-level Skill class.
			foreach (XmlElement set in cs.GetElementsByTagName("rowset")) {
				if (set.Attributes["name"].Value == "skills") {
					foreach (XmlElement rs in set.ChildNodes) {
						skills.Add(new Skill(rs));
					}
				}
			}
		}
	}

	[Serializable]
	public class SkillTraining {
		bool skillInTraining;
		DateTime endTime;
		DateTime startTime;
		int skillTypeId;
		int startingSkillPoints;
		int destinationSkillPoints;
		int trainingToLevel;

		#region Properties
		public bool SkillInTraining {get {return skillInTraining;}}
		public DateTime EndTime {get {return endTime;}}
		public DateTime StartTime {get {return startTime;}}
		public int SkillTypeId {get {return skillTypeId;}}
		public int StartingSkillPoints {get {return startingSkillPoints;}}
		public int DestinationSkillPoints {get {return destinationSkillPoints;}}
		public int TrainingToLevel {get {return trainingToLevel;}}
		#endregion

		internal SkillTraining (XmlElement st) {
			// True only when the text parses to exactly 1; 0 or any other integer gives false, and
			// non-numeric text throws.
			skillInTraining = int.Parse(st["skillInTraining"].InnerText) == 1;
			// The training elements are read only when a skill is in training, so they may be
			// absent otherwise; the fields then keep their defaults, DateTime.MinValue and 0.
			if (skillInTraining) {
				endTime = DateTime.Parse(st["trainingEndTime"].InnerText);
				startTime = DateTime.Parse(st["trainingStartTime"].InnerText);
				skillTypeId = int.Parse(st["trainingTypeID"].InnerText);
				startingSkillPoints = int.Parse(st["trainingStartSP"].InnerText);
				destinationSkillPoints = int.Parse(st["trainingDestinationSP"].InnerText);
				trainingToLevel = int.Parse(st["trainingToLevel"].InnerText);
			}
		}
	}

	[Serializable]
	public class CharacterInfo {
		NameId character = new NameId();
		NameId corporation = new NameId();

		public NameId Character {get {return character;}}
		public NameId Corporation {get {return corporation;}}
		
		internal CharacterInfo (XmlElement ci) {
			character.Id = int.Parse(ci.Attributes["characterID"].Value);
			character.Name = ci.Attributes["name"].Value;
			corporation.Id = int.Parse(ci.Attributes["corporationID"].Value);
			corporation.Name = ci.Attributes["corporationName"].Value;
		}
	}
	
	[Serializable]
	public class MemberTracking {
		NameId character = new NameId();
		DateTime startTime;
		/// <summary>
		/// Named with a leading underscore because base is a C# keyword.
		/// </summary>
		NameId _base = new NameId();
		string title;
		DateTime logonTime;
		DateTime logoffTime;
		NameId location = new NameId();
		NameId shipType = new NameId();
		/// <summary>
		/// Read from decimal text; a value beyond the range of long throws OverflowException.
		/// </summary>
		long roles;
		long grantableRoles;

		public NameId Character {get {return character;}}
		public DateTime JoinDate {get {return startTime;}}
		public NameId Base {get {return _base;}}
		public string Title {get {return title;}}
		public DateTime Logon {get {return logonTime;}}
		public DateTime Logoff {get {return logoffTime;}}
		public NameId Location {get {return location;}}
		public NameId ShipType {get {return shipType;}}
		public long Roles {get {return roles;}}
		public long GrantableRoles {get {return grantableRoles;}}

		internal MemberTracking (XmlElement mt) {
			character.Id = int.Parse(mt.Attributes["characterID"].Value);
			character.Name = mt.Attributes["name"].Value;
			startTime = DateTime.Parse(mt.Attributes["startDateTime"].Value);
			_base.Id = int.Parse(mt.Attributes["baseID"].Value);
			_base.Name = mt.Attributes["base"].Value;
			title = mt.Attributes["title"].Value;
			logonTime = DateTime.Parse(mt.Attributes["logonDateTime"].Value);
			logoffTime = DateTime.Parse(mt.Attributes["logoffDateTime"].Value);
			location.Id = int.Parse(mt.Attributes["locationID"].Value);
			location.Name = mt.Attributes["location"].Value;
			shipType.Id = int.Parse(mt.Attributes["shipTypeID"].Value);
			shipType.Name = mt.Attributes["shipType"].Value;
			roles = long.Parse(mt.Attributes["roles"].Value);
			grantableRoles = long.Parse(mt.Attributes["grantableRoles"].Value);
		}
	}
	
	[Serializable]
	public struct WalletAccount {
		public int Id;
		public double Balance;
	}
	
	[Serializable]
	public enum WalletAccountKey {
		/// <summary>
		/// CorporateMaster is 1000 and each following member counts up by one, so Corporate2 is
		/// 1001 and Corporate7 is 1006.
		/// </summary>
		Character = -1000,
		CorporateMaster = 1000,
		Corporate2,
		Corporate3,
		Corporate4,
		Corporate5,
		Corporate6,
		Corporate7
	}
	
	/// <summary>
	/// Seller is 0 and Buyer is 1, matching the positions in WalletJournalEntry's owners array.
	/// </summary>
	public enum TransactionOwner {Seller, Buyer}
	
	[Serializable]
	public class WalletJournalEntry {
		/// <summary>
		/// Always two entries: index 0 is filled from ownerName1/ownerID1 and index 1 from
		/// ownerName2/ownerID2.
		/// </summary>
		NameId[] owners = new NameId[2];
		DateTime date;
		int refId;
		int refTypeId;
		List<NameId> arguments = new List<NameId>();
		double amount;
		double balance;
		string reason;

		public DateTime DateTime {get {return date;}}
		public int RefId {get {return refId;}}
		public int RefTypeId {get {return refTypeId;}}
		/// <summary>
		/// Casts the enum to an array index, so Seller returns owner 1 and Buyer owner 2; a cast
		/// value outside 0 or 1 throws IndexOutOfRangeException.
		/// </summary>
		public NameId Owner(TransactionOwner index) {return owners[(int)index];}
		public List<NameId> Arguments {get {return arguments;}}
		public double Amount {get {return amount;}}
		public double Balance {get {return balance;}}
		public string Reason {get {return reason;}}

		internal WalletJournalEntry (XmlElement wj) {
			date = DateTime.Parse(wj.Attributes["date"].Value);
			refId = int.Parse(wj.Attributes["refID"].Value);
			refTypeId = int.Parse(wj.Attributes["refTypeID"].Value);
			owners[0].Name = wj.Attributes["ownerName1"].Value;
			owners[0].Id = int.Parse(wj.Attributes["ownerID1"].Value);
			owners[1].Name = wj.Attributes["ownerName2"].Value;
			owners[1].Id = int.Parse(wj.Attributes["ownerID2"].Value);
			// The condition pre-increments i, so the first test checks argName1 and the body then
			// uses i = 1. Reading stops at the first missing argNameN, so arguments must be
			// numbered from 1 without gaps, and no argName1 leaves the list empty. Each argNameN
			// needs a matching argIDN.
			for (int i=0; wj.Attributes["argName"+(++i)] != null; ) {
				NameId arg = new NameId();
				arg.Name = wj.Attributes["argName"+i].Value;
				arg.Id = int.Parse(wj.Attributes["argID"+i].Value);
				arguments.Add(arg);
			}
			// Amount and balance are parsed in the invariant culture, like the wallet balance on
			// the character sheet.
			amount = double.Parse(wj.Attributes["amount"].Value, CultureInfo.InvariantCulture);
			balance = double.Parse(wj.Attributes["balance"].Value, CultureInfo.InvariantCulture);
			// Read with the attribute indexer like the rest, so the reason attribute must be
			// present even when it is empty.
			reason = wj.Attributes["reason"].Value;
		}
	}
	
	[Serializable]
	public class SolarSystem {
		int allianceId;
		int constellationSovereignty;
		int sovereigntyLevel;
		int factionId;
		/// <summary>
		/// Holds both the system's ID and name; the Id and Name properties read straight from it.
		/// </summary>
		NameId solarSystem = new NameId();

		public int Id {get {return solarSystem.Id;}}
		public int AllianceId {get {return allianceId;}}
		public int ConstellationSovereignty {get {return constellationSovereignty;}}
		public int SovereigntyLevel {get {return sovereigntyLevel;}}
		public int FactionId {get {return factionId;}}
		public string Name {get {return solarSystem.Name;}}

		/// <summary>
		/// Every attribute is required, and each ID and level must parse as an int.
		/// </summary>
		internal SolarSystem (XmlElement sov) {
			solarSystem.Id = int.Parse(sov.Attributes["solarSystemID"].Value);
			allianceId = int.Parse(sov.Attributes["allianceID"].Value);
			constellationSovereignty = int.Parse(sov.Attributes["constellationSovereignty"].Value);
			sovereigntyLevel= int.Parse(sov.Attributes["sovereigntyLevel"].Value);
			factionId = int.Parse(sov.Attributes["factionID"].Value);
			solarSystem.Name= sov.Attributes["solarSystemName"].Value;
		}
	}
}
