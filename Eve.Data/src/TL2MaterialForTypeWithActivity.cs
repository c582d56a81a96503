/*
 * Links a type and a RAM activity to one required material type, with the quantity and damage per
 * job from the row. The material sits in the association's Index slot, beside From and To. The
 * second constructor reuses a Type the caller holds; both constructors build the activity and the
 * material from the row.
 */
using System;

namespace Eve.Data
{
	public class TL2MaterialForTypeWithActivity : EveAssociation<Type, RAMActivity, Type>
	{
		private int quantity;
		private double damagePerJob;

		public Type Type
		{
			get
			{
				return From;
			}
		}

		public RAMActivity Activity
		{
			get
			{
				return To;
			}
		}

		public Type Material
		{
			get
			{
				return Index;
			}
		}

		public int Quantity
		{
			get
			{
				return quantity;
			}
		}

		public double DamagePerJob
		{
			get
			{
				return damagePerJob;
			}
		}

		internal TL2MaterialForTypeWithActivity(DbDataRow dr)
			: base(dr.Database, new Type(dr.Database, (int)dr["typeID"]), new RAMActivity(dr.Database, (int)dr["activityID"]), new Type(dr.Database, (int)dr["requiredTypeID"]))
		{
			Fill(dr);
		}

		internal TL2MaterialForTypeWithActivity(DbDataRow dr, Type type)
			: base(dr.Database, type, new RAMActivity(dr.Database, (int)dr["activityID"]), new Type(dr.Database, (int)dr["requiredTypeID"]))
		{
			Fill(dr);
		}

		private void Fill(DbDataRow dr)
		{
			quantity = (int)dr["quantity"];
			damagePerJob = (double)dr["damagePerJob"];
		}
	}
}
