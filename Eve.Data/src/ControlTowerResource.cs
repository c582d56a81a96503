/*
 * Pairs a control tower type with one resource type it uses, adding the purpose, quantity, minimum
 * security level and faction read from the row. The tower and the resource are the From and To
 * ends of the base association. The purpose and faction objects are built from their ids on first
 * read and cached.
 */
using System;

namespace Eve.Data
{
	public class ControlTowerResource : EveAssociation<Type, Type>
	{
		private int purposeId;
		private int quantity;
		private double minSecurityLevel;
		private int factionId;

		private ControlTowerResourcePurpose purpose;
		private Faction faction;

		public Type ControlTower
		{
			get
			{
				return From;
			}
		}

		public Type Resource
		{
			get
			{
				return To;
			}
		}

		public ControlTowerResourcePurpose Purpose
		{
			get
			{
				if (purpose == null)
				{
					purpose = new ControlTowerResourcePurpose(db, purposeId);
				}

				return purpose;
			}
		}

		public int Quantity
		{
			get
			{
				return quantity;
			}
		}

		public double MinimumSecurityLevel
		{
			get
			{
				return minSecurityLevel;
			}
		}

		public Faction Faction
		{
			get
			{
				if (faction == null)
				{
					faction = new Faction(db, factionId);
				}

				return faction;
			}
		}

		internal ControlTowerResource(DbDataRow dr)
			: base(dr.Database, new Type(dr.Database, (int)dr["controlTowerTypeID"]), new Type(dr.Database, (int)dr["resourceTypeID"]))
		{
			Fill(dr);
		}

		/// <summary>
		/// Takes a tower Type the caller already holds, so rows listed for one tower can share it
		/// instead of each building a new one.
		/// </summary>
		internal ControlTowerResource(DbDataRow dr, Type ct)
			: base(dr.Database, ct, new Type(dr.Database, (int)dr["resourceTypeID"]))
		{
			Fill(dr);
		}

		private void Fill(DbDataRow dr)
		{
			purposeId = (int)dr["purpose"];
			quantity = (int)dr["quantity"];
			minSecurityLevel = (double)dr["minSecurityLevel"];
			factionId = (int)dr["factionID"];
		}
	}
}
