/*
 * Holds one staStationTypes row: graphic ids for the docking bay and hangar, dock entry and
 * orientation coordinates, an operation id, office slots, reprocessing efficiency and whether the
 * station is conquerable. The id constructor fetches that row with ExecuteSingle, and the other
 * takes a row already read. Both fill the fields through DbObject conversions. The Graphics, the
 * Operation and the two Vectors are built from the stored values on first read and cached.
 */
namespace Eve.Data
{
	public class StationType : EveProperty
	{
		private int dockingBayGraphicId;
		private int hangarGraphicId;
		private double xDockEntry, yDockEntry, zDockEntry;
		private double xDockOrientation, yDockOrientation, zDockOrientation;
		private int operationId;
		private int officeSlots;
		private double reprocessingEfficiency;
		private bool conquerable;

		private Operation operation;
		private Graphic dockingBayGraphic;
		private Graphic hangarGraphic;
		/// <summary>
		/// Each Vector is built from the three coordinate fields that Fill reads from the matching
		/// X, Y and Z columns.
		/// </summary>
		private Vector dockEntry;
		private Vector dockOrientation;

		public Graphic DockingBayGraphic
		{
			get
			{
				if (dockingBayGraphic == null)
				{
					dockingBayGraphic = new Graphic(db, dockingBayGraphicId);
				}

				return dockingBayGraphic;
			}
		}

		public Graphic HangarGraphic
		{
			get
			{
				if (hangarGraphic == null)
				{
					hangarGraphic = new Graphic(db, hangarGraphicId);
				}

				return hangarGraphic;
			}
		}

		public Vector DockEntry
		{
			get
			{
				if (dockEntry == null)
				{
					dockEntry = new Vector(xDockEntry, yDockEntry, zDockEntry);
				}

				return dockEntry;
			}
		}

		public Vector DockOrientation
		{
			get
			{
				if (dockOrientation == null)
				{
					dockOrientation = new Vector(xDockOrientation, yDockOrientation, zDockOrientation);
				}

				return dockOrientation;
			}
		}

		public Operation Operation
		{
			get
			{
				if (operation == null)
				{
					operation = new Operation(db, operationId);
				}

				return operation;
			}
		}

		public int OfficeSlots
		{
			get
			{
				return officeSlots;
			}
		}

		public double ReprocessingEfficiency
		{
			get
			{
				return reprocessingEfficiency;
			}
		}

		public bool Conquerable
		{
			get
			{
				return conquerable;
			}
		}

		internal StationType(DbDataRow dr)
			: base(dr.Database, EvePropertyType.StationType, (int)dr["stationTypeID"])
		{
			Fill(dr);
		}

		internal StationType(Database db, int id)
			: base(db, EvePropertyType.StationType, id)
		{
			Fill(db.ExecuteSingle("SELECT * FROM staStationTypes WHERE stationTypeID=" + id));
		}

		private void Fill(DbDataRow dr)
		{
			dockingBayGraphicId = (int)dr["dockingBayGraphicID"];
			hangarGraphicId = (int)dr["hangarGraphicID"];
			xDockEntry = (double)dr["dockEntryX"];
			yDockEntry = (double)dr["dockEntryY"];
			zDockEntry = (double)dr["dockEntryZ"];
			xDockOrientation = (double)dr["dockOrientationX"];
			yDockOrientation = (double)dr["dockOrientationY"];
			zDockOrientation = (double)dr["dockOrientationZ"];
			operationId = (int)dr["operationID"];
			officeSlots = (int)dr["officeSlots"];
			reprocessingEfficiency = (double)dr["reprocessingEfficiency"];
			// The bool conversion takes a real boolean as it is and otherwise parses the value as
			// an int, so 1 gives true, and 0 or NULL gives false.
			conquerable = (bool)dr["conquerable"];
		}
	}
}
