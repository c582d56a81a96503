using System;

namespace Eve.Data
{
    /// <summary>
    /// Defines the version of the Eve static data that's being used
    /// </summary>
    public class Version
    {
        int versionNumber;
        DateTime versionDate;
        DateTime updateDate;
        string notes;

        /// <summary>
        /// The current version number
        /// </summary>
        public int VersionNumber
        {
            get { return versionNumber; }
        }

        /// <summary>
        /// The version date
        /// </summary>
        public DateTime VersionDate
        {
            get { return versionDate; }
        }

        /// <summary>
        /// The date the data was last updated on
        /// </summary>
        public DateTime UpdateDate
        {
            get { return updateDate; }
        }

        /// <summary>
        /// The notes pertaining to the version
        /// </summary>
        public string Notes
        {
            get { return notes; }
        }

        /// <summary>
        /// All fields are set here only, so a Version does not change after it is built. The row
        /// must hold versionID, versionDate, updated and notes with matching types, or the casts
        /// throw.
        /// </summary>
        internal Version(DbDataRow row)
        {
            versionNumber = (int)row["versionID"];
            versionDate = (DateTime)row["versionDate"];
            updateDate = (DateTime)row["updated"];
            notes = (string)row["notes"];
        }
    }
}
