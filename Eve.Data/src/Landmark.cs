/*
 * Wraps one mapLandmarks row. Fill copies the text, position, radius, importance and 2D URL, while
 * the location object and the graphic are resolved from their ids on first read and cached.
 */
namespace Eve.Data
{
	/// <summary>
	/// Definition of the landmarks in nullSec and special space, such as Rens, Amarr, Thera, Mordu's Legion Command and the Crash Site.
	/// </summary>
	public class Landmark : EveProperty
	{
		private string landmarkName;

		private string description;

		private int locationId;

		private double x;

		private double y;

		private double z;

		private double radius;

		private int graphicId;

		private int importance;

		private string url2D;

		public string Name
		{
			 get { return landmarkName; }
		}

		public string Description
		{
			 get { return description; }
		}

		private EveObject locationObject;

		/// <summary>
		/// Resolved through EveData.GetObject from locationID alone and typed as EveObject, so
		/// callers see only the base type.
		/// </summary>
		public EveObject LocationObject
		{
			 get
			 {
				 if (locationObject == null)
				 {
					 locationObject = EveData.GetObject(db, locationId);
				 }
				return locationObject;
			 }
		}

		private Vector location;

		/// <summary>
		/// Built once from x, y and z. It is separate from LocationObject, which is an object
		/// rather than a point.
		/// </summary>
		public Vector Location
		{
			 get
			 {
				 if (location == null)
				 {
					 location = new Vector(x, y, z);
				 }
				return location;
			 }
		}

		public double Radius
		{
			 get { return radius; }
		}

		private Graphic graphic;

		public Graphic Graphic
		{
			 get
			 {
				 if (graphic == null)
				 {
					 graphic = new Graphic(db, graphicId);
				 }
				return graphic;
			 }
		}

		public int Importance
		{
			 get { return importance; }
		}

		public string URL2d
		{
			 get { return url2D; }
		}

		internal Landmark(DbDataRow dr) : base(dr.Database, EvePropertyType.Landmark, (int)dr["landmarkID"])
		{
			Fill(dr);
		}

		/// <summary>
		/// Loads the row by landmarkID; the other constructor takes a row that was already fetched.
		/// </summary>
		internal Landmark(Database db, int id) : base(db, EvePropertyType.Landmark, id)
		{
			Fill(db.ExecuteSingle("SELECT * FROM mapLandmarks WHERE landmarkID=" + id));
		}

		private void Fill(DbDataRow dr)
		{
			landmarkName = (string)dr["landmarkName"];
			description = (string)dr["description"];
			locationId = (int)dr["locationID"];
			x = (double)dr["x"];
			y = (double)dr["y"];
			z = (double)dr["z"];
			radius = (double)dr["radius"];
			graphicId = (int)dr["graphicID"];
			importance = (int)dr["importance"];
			url2D = (string)dr["url2d"];
		}
	}
}
