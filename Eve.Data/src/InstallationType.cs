/*
 * Exposes one installation type's default contents: a quantity, install and hourly costs, a
 * restriction mask, standing rates and security limits, plus a lazily built AssemblyLineType. A
 * row given by the caller or one fetched by id goes through Fill, which copies every column into a
 * field. The getters just return those fields. Only AssemblyLineType does work on read, building
 * its object from the stored id once and keeping it.
 */
namespace Eve.Data
{
	public class InstallationType : EveProperty
	{
		private int assemblyLineTypeId;
		private int uiGroupingId;
		private int quantity;
		private double costInstall;
		private double costPerHour;
		private int restrictionMask;
		private double discountPerGoodStandingPoint;
		private double surchargePerBadStandingPoint;
		private double minimumStanding;
		private double minimumCharSecurity;
		private double minimumCorpSecurity;
		private double maximumCharSecurity;
		private double maximumCorpSecurity;
		/// <summary>
		/// Cache for the AssemblyLineType property; stays null until that property is first read.
		/// </summary>
		private AssemblyLineType assemblyLineType;

		public AssemblyLineType AssemblyLineType
		{
			get
			{
				if( assemblyLineType == null )
				{
					assemblyLineType = new AssemblyLineType( db, assemblyLineTypeId );
				}

				return assemblyLineType;
			}
		}

		public int Quantity
		{
			get { return quantity; }
		}

		/// <summary>
		/// Returns the raw UIGroupingID number; nothing is resolved from it.
		/// </summary>
		public int UIGrouping
		{
			get { return uiGroupingId; }
		}

		public double InstallCost
		{
			get { return costInstall; }
		}

		public double CostPerHour
		{
			get { return costPerHour; }
		}

		/// <summary>
		/// The mask is handed back as stored; this class tests none of its bits.
		/// </summary>
		public int RestrictionMask
		{
			get { return restrictionMask; }
		}

		/// <summary>
		/// The discount and surcharge are per-point rates as stored; no standing is applied to them
		/// here.
		/// </summary>
		public double GoodStandingDiscount
		{
			get { return discountPerGoodStandingPoint; }
		}

		public double BadStandingSurcharge
		{
			get { return surchargePerBadStandingPoint; }
		}

		/// <summary>
		/// The minimum and maximum limits are returned as read and are not checked against each
		/// other.
		/// </summary>
		public double MinimumStanding
		{
			get { return minimumStanding; }
		}

		public double MinimumCharacterSecurity
		{
			get { return minimumCharSecurity; }
		}

		public double MinimumCorporationSecurity
		{
			get { return minimumCorpSecurity; }
		}

		public double MaximumCharacterSecurity
		{
			get { return maximumCharSecurity; }
		}

		public double MaximumCorporationSecurity
		{
			get { return maximumCorpSecurity; }
		}

		internal InstallationType( DbDataRow dr )
			: base( dr.Database, EvePropertyType.InstallationType, (int)dr["installationTypeID"] )
		{
			Fill( dr );
		}

		/// <summary>
		/// Looks the row up in ramInstallationTypeDefaultContents by installationTypeID, whereas
		/// the other constructor reads the id from a row the caller supplies.
		/// </summary>
		internal InstallationType( Database db, int id )
			: base( db, EvePropertyType.InstallationType, id )
		{
			Fill( db.ExecuteSingle( "SELECT * FROM ramInstallationTypeDefaultContents WHERE installationTypeID=" + id ) );
		}

		/// <summary>
		/// Fills all thirteen fields in one pass, so every plain getter has its value once a
		/// constructor returns.
		/// </summary>
		private void Fill( DbDataRow dr )
		{
			assemblyLineTypeId = (int)dr["assemblyLineTypeID"];
			uiGroupingId = (int)dr["UIGroupingID"];
			quantity = (int)dr["quantity"];
			costInstall = (double)dr["costInstall"];
			costPerHour = (double)dr["costPerHour"];
			restrictionMask = (int)dr["restrictionMask"];
			discountPerGoodStandingPoint = (double)dr["discountPerGoodStandingPoint"];
			surchargePerBadStandingPoint = (double)dr["surchargePerBadStandingPoint"];
			minimumStanding = (double)dr["minimumStanding"];
			minimumCharSecurity = (double)dr["minimumCharSecurity"];
			minimumCorpSecurity = (double)dr["minimumCorpSecurity"];
			maximumCharSecurity = (double)dr["maximumCharSecurity"];
			maximumCorpSecurity = (double)dr["maximumCorpSecurity"];
		}
	}
}
