/*
 * Parses one child element of the update list into the kind of update, its download URL, version
 * number, release date, compression and notes, for EveData to filter and apply.
 */
using System.Xml;

namespace Eve.Data
{
    internal class Update
    {
        UpdateType type;
        string url;
        int version;
        System.DateTime date;
        string notes;
        CompressionType compressionType;

        public UpdateType Type
        {
            get { return type; }
        }

        public string URL
        {
            get { return url; }
        }

        public int Version
        {
            get { return version; }
        }

        public System.DateTime Date
        {
            get { return date; }
        }

        public string Notes
        {
            get { return notes; }
        }

        public CompressionType CompressionType
        {
            get { return compressionType; }
        }
    
        internal Update(XmlElement e)
        {
            switch (e.Name)
            {
                case "schemaUpdate":
                    type = UpdateType.Schema;
                    break;
                case "dataUpdate":
                    type = UpdateType.Data;
                    break;
                case "differentialUpdate":
                    type = UpdateType.Differential;
                    break;
                default:
                    type = UpdateType.Unknown;
                    break;
            }

            // Unknown elements keep their whole XML as notes and skip attribute parsing, leaving
            // the URL null and the version 0; ProcessUpdateList skips them by their type.
            if (type == UpdateType.Unknown)
            {
                notes = e.OuterXml;
                return;
            }

            // These attributes are required. A missing one, or a version or date that cannot be
            // parsed, throws, and inside AutomaticUpdate that ends the whole run with false.
            url = e.Attributes["url"].Value;
            version = int.Parse(e.Attributes["version"].Value);
            date = System.DateTime.Parse(e.Attributes["date"].Value);

            // Only the exact values none and gzip are recognised; any other value, including a
            // different letter case, gives Unknown.
            switch (e.Attributes["compression"].Value)
            {
                case "none":
                    compressionType = CompressionType.None;
                    break;
                case "gzip":
                    compressionType = CompressionType.GZip;
                    break;
                default:
                    compressionType = CompressionType.Unknown;
                    break;
            }

            notes = e.InnerText;
        }
    }
}
