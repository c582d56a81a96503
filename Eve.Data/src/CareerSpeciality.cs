/*
 * Loads one career speciality row and exposes its text, department id and related objects. Career
 * and Graphic are built from stored ids on first read and then reused. Skills runs its own query
 * once and caches the list for later reads. Rows come either from a DbDataRow the caller supplies
 * or from a lookup by speciality id, and both paths end in Fill, which copies the columns into
 * fields.
 */
using System.Collections.Generic;

namespace Eve.Data
{
	public class CareerSpeciality : EveProperty
	{
		private int careerId;
		private string specialityName;
		private string description;
		private string shortDescription;
		private int graphicId;
		private int departmentId;
		/// <summary>
		/// Null until Career is first read; the same instance is returned afterwards.
		/// </summary>
		private Career career;
		private Graphic graphic;
		private List<CareerSpecialitySkill> skills;

		public Career Career
		{
			get
			{
				if( career == null )
				{
					career = new Career( db, careerId );
				}

				return career;
			}
		}

		public string Name
		{
			get { return specialityName; }
		}

		public string Description
		{
			get { return description; }
		}

        public string ShortDescription
        {
            get { return shortDescription; }
        }

		public Graphic Graphic
		{
			get
			{
				if( graphic == null )
				{
					graphic = new Graphic( db, graphicId );
				}

				return graphic;
			}
		}

		/// <summary>
		/// A plain number; no Department object is built from it.
		/// </summary>
		public int DepartmentId
		{
			get { return departmentId; }
		}

        public List<CareerSpecialitySkill> Skills
        {
            get {
                // The list is built and filled on the first read only, so rows added to the table
                // later are not seen by this object.
                if (skills == null)
                {
                    skills = new List<CareerSpecialitySkill>();
                    string query = "SELECT * FROM chrCareerSpecialitySkills WHERE specialityID=" + Id;
                    foreach (DbDataRow dr in db.ExecuteQuery(query))
                    {
                        // Each skill receives this speciality object rather than an id to resolve.
                        skills.Add(new CareerSpecialitySkill(dr, this));
                    }
                }
                return skills;
            }
        }

		internal CareerSpeciality( DbDataRow dr )
			: base( dr.Database, EvePropertyType.CareerSpeciality, (int)dr["specialityID"] )
		{
			Fill( dr );
		}

		/// <summary>
		/// Reads its own row by id, whereas the DbDataRow constructor takes specialityID from a row
		/// the caller already read.
		/// </summary>
		internal CareerSpeciality( Database db, int id )
			: base( db, EvePropertyType.CareerSpeciality, id )
		{
			Fill( db.ExecuteSingle( "SELECT * FROM chrCareerSpcialities WHERE specialityID=" + id ) );
		}

		private void Fill( DbDataRow dr )
		{
			careerId = (int)dr["careerID"];
			specialityName = (string)dr["specialityName"];
			description = (string)dr["description"];
			shortDescription = (string)dr["shortDescription"];
			graphicId = (int)dr["graphicID"];
			departmentId = (int)dr["departmentID"];
		}
	}
}
