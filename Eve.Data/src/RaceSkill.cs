/*
 * Links a race to one skill type with a level count from the row. The second constructor reuses a
 * Race the caller already has instead of building one from raceID.
 */
using System;

namespace Eve.Data
{
	public class RaceSkill : EveAssociation<Race, Type>
	{
		private int levels;

		public Race Race
		{
			get
			{
				return From;
			}
		}

		public Type Skill
		{
			get
			{
				return To;
			}
		}

		public int Levels
		{
			get
			{
				return levels;
			}
		}

		internal RaceSkill(DbDataRow dr)
			: base(dr.Database, new Race(dr.Database, (int)dr["raceID"]), new Type(dr.Database, (int)dr["skillID"]))
		{
			Fill(dr);
		}

		internal RaceSkill(DbDataRow dr, Race race)
			: base(dr.Database, race, new Type(dr.Database, (int)dr["skillID"]))
		{
			Fill(dr);
		}

		private void Fill(DbDataRow dr)
		{
			levels = (int)dr["levels"];
		}
	}
}
