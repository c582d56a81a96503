/*
 * Tests the utility code: Autopilot route finding over EveData jump links, and OrderList's
 * handling of comma-separated market order exports. The OrderList tests cover loading, saving rows
 * into SQLite through a data adapter, and saving as XML. Export holds a header and two orders, and
 * the tests edit it by string replacement to build changed or malformed inputs.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using Eve.Data;
using Eve.Utility;
using Xunit;

namespace Eve.Tests
{
    [Collection("data")]
    public class EveUtilityTests
    {
        /// <summary>
        /// The header and each line end with a trailing comma, and every line ends in "\r\n".
        /// </summary>
        const string Export =
            "price,volRemaining,typeID,range,orderID,volEntered,minVolume,bid,issued,duration,stationID,regionID,solarSystemID,jumps,\r\n" +
            "5.11,4997.0,34,32767,1100000001,5000,1,True,2008-02-25 10:34:22.000,90,60000001,10000001,30000001,0,\r\n" +
            "6.25,120.5,587,-1,1100000002,200,1,False,2008-02-26 11:00:00.000,14,60000002,10000002,30000003,2,\r\n";

        readonly Data data;

        public EveUtilityTests(Data data)
        {
            this.data = data;
        }

        [Fact]
        public void ShortestPathOfSeveralJumps()
        {
            EveData eve = data.Eve;

            // The path leaves out the start and includes the destination, so Tanoo to Jita is
            // three jumps.
            var path = Autopilot.GetShortestPath(eve, eve.GetSolarSystem(30000001), eve.GetSolarSystem(30000004));

            Assert.Equal(new[] { "Lashesih", "Perimeter", "Jita" }, path.ConvertAll(s => s.Name));
        }

        [Fact]
        public void ShortestPathToItselfIsEmptyAndToAnUnreachableSystemNull()
        {
            EveData eve = data.Eve;
            SolarSystem tanoo = eve.GetSolarSystem(30000001);

            Assert.Empty(Autopilot.GetShortestPath(eve, tanoo, eve.GetSolarSystem(30000001)));
            // A path to the same system is empty, but 30000006, which has no jump links to reach
            // it, gives null.
            Assert.Null(Autopilot.GetShortestPath(eve, tanoo, eve.GetSolarSystem(30000006)));
        }

        [Fact]
        public void LoadReadsOrdersAndDropsLinesOfAnotherFieldCountOrABadValue()
        {
            // A whole first price, a comma-decimal locale and a line whose typeID is no number.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            OrderList list = new OrderList();
            // The first price becomes the whole number "5". A short "7.00,1,34," line is added,
            // then a copy of the second order with typeID "x". Both of the added lines are
            // dropped, leaving 2 orders.
            list.Load(Export.Replace("5.11,", "5,") + "7.00,1,34,\r\n" + Export.Split('\n')[2].Replace(",587,", ",x,") + "\n");

            Assert.Equal(2, list.Count);
            Order order = list.GetOrders()[1];
            // "6.25" still reads as 6.25 under de-DE, so parsing does not follow the current
            // culture's comma decimal.
            Assert.Equal(6.25m, order.price);
            Assert.Equal(120.5m, order.volRemaining);
            Assert.Equal(1100000002, order.orderID);
            Assert.Equal(-1, order.range);
            Assert.Equal(587, order.typeID);
            Assert.Equal(30000003, order.solarSystemID);
            // bid and issued are kept as the raw text from the export.
            Assert.Equal("False", order.bid);
            Assert.Equal("2008-02-26 11:00:00.000", order.issued);
            Assert.Equal(4997.0m, list.GetOrder(0).volRemaining);
            Assert.Equal(5m, list.GetOrder(0).price);
        }

        [Fact]
        public void LoadFileOfAMissingFileThrows()
        {
            // Assert.Throws matches the exact type, so LoadFile has to throw System.Exception
            // itself, not a subclass.
            Assert.Throws<Exception>(() => new OrderList().LoadFile(Path.Combine(data.Server.Folder, "none.txt")));
        }

        [Fact]
        public void SaveInsertsNewOrdersAndRefreshesStoredOnes()
        {
            string file = data.Server.Put("orders.txt", Export);
            OrderList list = new OrderList();
            list.LoadFile(file);
            OrderList changed = new OrderList();
            // This is the same order 1100000001 with a new price, remaining volume and range.
            changed.Load(Export.Replace("5.11,4997.0,34,32767", "5.50,10.0,34,5"));

            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + data.File))
            {
                SQLiteDataAdapter adapter = new SQLiteDataAdapter("SELECT * FROM marketOrders", conn);
                // The builder attaches generated insert and update commands to the adapter, so the
                // instance need not be kept.
                new SQLiteCommandBuilder(adapter);
                list.Save(adapter);
                // Saving the changed list leaves 2 rows, so an order whose orderID is already
                // stored is updated instead of inserted again.
                changed.Save(adapter);

                DataTable table = new DataTable();
                new SQLiteDataAdapter("SELECT * FROM marketOrders ORDER BY OrderID", conn).Fill(table);
                Assert.Equal(2, table.Rows.Count);
                Assert.Equal(5.50m, table.Rows[0]["price"]);
                Assert.Equal(10.0m, table.Rows[0]["volRemaining"]);
                Assert.Equal(5, table.Rows[0]["range"]);
                Assert.Equal("True", table.Rows[0]["bid"]);
                Assert.Equal(60000002, table.Rows[1]["stationID"]);
            }
        }

        [Fact]
        public void SaveXMLWritesTheOrders()
        {
            OrderList list = new OrderList();
            list.Load(Export);
            string file = Path.Combine(data.Server.Folder, "orders.xml");

            list.SaveXML(file);

            DataSet read = new DataSet();
            read.ReadXml(file);
            Assert.Equal(2, read.Tables[0].Rows.Count);
            // ReadXml without a schema reads every column as a string, so orderID comes back as
            // text.
            Assert.Equal("1100000002", read.Tables[0].Rows[1]["orderID"]);
        }
    }
}
