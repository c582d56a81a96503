/*
 * Reads comma-separated market order text into a DataTable whose columns are named by the first
 * line and typed from the second. The rows are then handed out as Order objects, merged into a
 * database through an IDataAdapter, or written as XML. In Load, LoadColumnLine builds the schema
 * once, and every later line goes through LoadLine and CopyRowData, which keep only rows with one
 * more field than there are columns that also convert fully. CreateOrder's casts require the
 * column types chosen at load to match Order's property types.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;

using Eve.Data;

namespace Eve.Utility {
    public class OrderList {


        /// <summary>
        /// Starts with no columns, which is how Load tells that the next line is the header.
        /// </summary>
        DataTable _data = new DataTable();

        public OrderList() {

        }

        public void Load(string orderFile) {
            // Splitting on newline and trimming a carriage return handles both LF and CRLF text; a
            // trailing newline leaves an empty last line, which LoadLine drops because it splits
            // into one field.
            string[] lines = orderFile.Split('\n');

            for (int i = 0; i < lines.Length; i++) {
                string line = lines[i];
                line = line.TrimEnd('\r');

                // if the table does not have a column properties
                // load the column types into the 
                if (_data.Columns.Count == 0) {
                    
                    // The next line is read here only to choose column types; the loop reaches it
                    // afterwards, so it is also loaded as the first data row. A header must
                    // therefore be followed by at least one line.
                    LoadColumnLine(line, lines[i + 1], _data);
                }
                else {
                    LoadLine(line, _data);
                }
            }
        }
        

        /// <summary>
        /// Reads the whole file into one string before parsing; a missing file raises a plain
        /// Exception naming the path.
        /// </summary>
        public void LoadFile(string filename) {

            if (File.Exists(filename)) {
                using (StreamReader sr = File.OpenText(filename)) {
                    Load(sr.ReadToEnd());
                }
            }
            else {
                throw new Exception("File not found, " + filename);
            }

            if (_data == null)
                throw new InvalidOperationException("No data loaded from data source.");
        }

        /// <summary>
        /// Gets all of the orders.
        /// </summary>
        /// <returns></returns>
        public List<Order> GetOrders () {
            List<Order> orders = new List<Order>();
            // CreateOrder copies values out of each row, so changing a returned Order does not
            // change the table.
            foreach (DataRow row in _data.Rows) {
                orders.Add(CreateOrder(row));
            }
            return orders;
        
        }

        public Order GetOrder(int i) {
            return CreateOrder(_data.Rows[i]);
        }

        /// <summary>
        /// Saves all of the order updates to the database from the evecentral
        /// dataasets.
        /// </summary>
        /// <param name="dataAdapter">how to get into the data base</param>
        public void Save(IDataAdapter dataAdapter) {

            // Fill loads the stored rows so each loaded order can be matched by OrderID before
            // Update writes the changes back.
            DataSet dataset = new DataSet();
            dataAdapter.Fill(dataset);

            if (dataset.Tables[0] != null) {
                foreach (DataRow rowData in _data.Rows) {

                    DataRow[] refs = dataset.Tables[0].Select("OrderID=" + rowData["OrderID"]);

                    // No stored row has this ID, so a full copy of the order is inserted.
                    if (refs.Length == 0) {

                        DataRow order = dataset.Tables[0].NewRow();
                        order["OrderID"] = rowData["OrderID"];
                        order["duration"] = rowData["duration"];
                        order["issued"] = rowData["issued"];
                        order["minVolume"] = rowData["minVolume"];
                        order["price"] = rowData["price"];
                        order["range"] = rowData["range"];
                        order["regionID"] = rowData["regionID"];
                        order["volEntered"] = rowData["volEntered"];
                        order["volRemaining"] = rowData["volRemaining"];
                        order["bid"] = rowData["bid"];
                        order["regionID"] = rowData["regionID"];
                        order["solarSystemID"] = rowData["solarSystemID"];
                        order["stationID"] = rowData["stationID"];
                        order["typeID"] = rowData["typeID"];
                        dataset.Tables[0].Rows.Add(order);
                    }
                    else {
                        // For an existing row only duration, issued, minVolume, price, range and
                        // the two volume fields are refreshed; bid, region, system, station and
                        // type keep their stored values.
                        refs[0]["duration"] = rowData["duration"];
                        refs[0]["issued"] = rowData["issued"];
                        refs[0]["minVolume"] = rowData["minVolume"];
                        refs[0]["price"] = rowData["price"];
                        refs[0]["range"] = rowData["range"];
                        refs[0]["volEntered"] = rowData["volEntered"];
                        refs[0]["volRemaining"] = rowData["volRemaining"];
                    }
                }
            }
            // Update sends the inserted and modified rows through the adapter's commands.
            dataAdapter.Update(dataset);
        }

        public void SaveXML(string filename) {
            DataSet data = new DataSet();
            // A DataTable can belong to only one DataSet, and _data stays attached to this one, so
            // SaveXML can be called only once per OrderList.
            data.Tables.Add(_data);

            data.WriteXml(filename);
        }

        public int Count {
            get { return _data.Rows.Count; }
        }

        #region Private Helpers

        /// <summary>
        /// Unboxing casts need exact types: if the sample line made minVolume decimal, for example
        /// from 1.5, the (int) cast throws InvalidCastException. bid and issued go through ToString
        /// and accept any column type.
        /// </summary>
        private Order CreateOrder(DataRow row) {
            Order order = new Order();
            order.bid = row["bid"].ToString();
            order.duration = (int)row["duration"];
            order.issued = row["issued"].ToString();
            order.minVolume = (int)row["minVolume"];
            order.orderID = (int)row["orderID"];
            order.price = (decimal)row["price"];
            order.range = (int)row["range"];
            order.regionID = (int)row["regionID"];
            order.solarSystemID = (int)row["solarSystemID"];
            order.stationID = (int)row["stationID"];
            order.typeID = (int)row["typeID"];
            order.volEntered = (int)row["volEntered"];
            order.volRemaining = (decimal)row["volRemaining"];

            return order;
        }
        
        private void LoadLine(string line, DataTable data) {
            string[] args = line.Split(',');

            // Expects a trailing comma after the last field, which gives one field more than there
            // are columns. Lines with any other count, such as blank lines, are dropped silently,
            // and so are lines with a value that does not convert to its column's type.
            if (args.Length == data.Columns.Count + 1) {
                DataRow row = CopyRowData(args, data.NewRow());
                if (row != null)
                    data.Rows.Add(row);
            }
            
        }

        /// <summary>
        /// Columns come from the header names at the sample line's field positions; the empty name
        /// after a trailing comma gets no column. Example: header price,typeID, with sample 10,34,
        /// gives a decimal price column and an Int32 typeID column.
        /// </summary>
        private void LoadColumnLine(string columnLine, string dataLine, DataTable data) {
            string[] columns = columnLine.Split(',');
            string[] values = dataLine.Split(',');

            // column exists
            for (int i = 0; i < values.Length; i++) {
                if (!columns[i].Equals("")) {
                    DataColumn column = new DataColumn(columns[i]);

                    try {
                        // The type is chosen from the sample value: Int32 if it parses, else
                        // decimal, else string. So "12" makes an Int32 column and "12.50" a
                        // decimal one, but price and volRemaining, decimal in an Order, stay
                        // decimal. DateTime is never chosen here.
                        Convert.ToInt32(values[i]);
                        column.DataType = (columns[i] == "price" || columns[i] == "volRemaining") ? typeof(decimal) : typeof(Int32);
                    }
                    catch {
                        try {
                            // Invariant culture makes the period the decimal separator whatever
                            // the machine's locale.
                            Convert.ToDecimal(values[i], CultureInfo.InvariantCulture);
                            column.DataType = typeof(decimal);
                        }
                        catch {
                            column.DataType = typeof(string);
                        }
                    }
                    finally {
                        // Runs whichever type was picked, so every non-empty header name gets a
                        // column.
                        data.Columns.Add(column);
                    }
                }
            }
        }

        /// <summary>
        /// Converts each field by position to its column's type, stopping before the last field,
        /// which is the empty one after the trailing comma; returns the filled target, or null at
        /// the first failed conversion.
        /// </summary>
        private DataRow CopyRowData(string[] source, DataRow target) {

            try {
                // index is more than the source has
                for (int i = 0; i < source.Length - 1; i++) {
                    try {
                        // we have a match so copy the datatype due to type issues
                        if (target.Table.Columns[i].DataType == typeof(string))
                            target[i] = source[i];
                        else if (target.Table.Columns[i].DataType == typeof(Int32))
                            target[i] = Convert.ToInt32(source[i]);
                        else if (target.Table.Columns[i].DataType == typeof(decimal))
                            target[i] = Convert.ToDecimal(source[i], CultureInfo.InvariantCulture);
                        else if (target.Table.Columns[i].DataType == typeof(DateTime))
                            target[i] = Convert.ToDateTime(source[i]);
                    }
                    catch (Exception) {
                        // A value that fails to convert gives no row, so no partial row is added.
                        return null;
                    }
                }
            }
            catch (IndexOutOfRangeException) {
                return target;
            }

            return target;
        }

        #endregion
    }

    /// <summary>
    /// Each property type matches a cast in CreateOrder: price and volRemaining are decimal, bid
    /// and issued are strings, and the rest are int.
    /// </summary>
    [Serializable()]
    public class Order {
        private int _solarSystemID;

        public int solarSystemID {
            get { return _solarSystemID; }
            set { _solarSystemID = value; }
        }
        private int _regionID;

        public int regionID {
            get { return _regionID; }
            set { _regionID = value; }
        }
        private int _stationID;

        public int stationID {
            get { return _stationID; }
            set { _stationID = value; }
        }
        private int _duration;

        public int duration {
            get { return _duration; }
            set { _duration = value; }
        }
        private string _issued;

        public string issued {
            get { return _issued; }
            set { _issued = value; }
        }
        private string _bid;

        public string bid {
            get { return _bid; }
            set { _bid = value; }
        }
        private int _minVolume;

        public int minVolume {
            get { return _minVolume; }
            set { _minVolume = value; }
        }
        private int _volEntered;

        public int volEntered {
            get { return _volEntered; }
            set { _volEntered = value; }
        }
        private int _orderID;

        public int orderID {
            get { return _orderID; }
            set { _orderID = value; }
        }
        private int _range;

        public int range {
            get { return _range; }
            set { _range = value; }
        }
        private int _typeID;

        public int typeID {
            get { return _typeID; }
            set { _typeID = value; }
        }
        private decimal _volRemaining;

        public decimal volRemaining {
            get { return _volRemaining; }
            set { _volRemaining = value; }
        }
        private decimal _price;

        public decimal price {
            get { return _price; }
            set { _price = value; }
        }
    }
}
