/*
 * Resets the evetest database on a local MariaDB, points EveData at an update list served from a
 * loopback port, runs the automatic update, and then checks the version and a station lookup
 * against the test data.
 */
using System;
using Eve.Data;
using MySql.Data.MySqlClient;
using Xunit;

namespace Eve.Tests
{
    /// <summary>
    /// The MySQL back end on the MariaDB that test.sh starts, with the database evetest.
    /// </summary>
    public class MySQLTests
    {
        const string Connection = "Server=127.0.0.1;Database=evetest;Uid=eve;Pwd=eve";

        [Fact]
        public void UpdateVersionAndLookupOnMariaDB()
        {
            using (MySqlConnection conn = new MySqlConnection(Connection))
            {
                conn.Open();
                // DROP DATABASE has no IF EXISTS, so evetest must already exist; recreating it
                // leaves an empty database for the updates.
                new MySqlCommand("DROP DATABASE evetest", conn).ExecuteNonQuery();
                new MySqlCommand("CREATE DATABASE evetest", conn).ExecuteNonQuery();
            }

            using (Server server = new Server())
            {
                EveData eve = new EveData(DatabaseType.MySQL, Connection);
                // The published list holds schema version 1, the given data gzipped as version 2,
                // and the orders schema as version 3.
                eve.UpdateURL = server.PublishUpdates("updates", "tests/data/eve-data.sql");
                Assert.Equal("evetest", eve.DatabaseName);
                Assert.True(eve.AutomaticUpdate());

                // Version 3 dated 2008-03-03 is the list's last entry, so every update was
                // applied.
                Assert.Equal(3, eve.Version.VersionNumber);
                Assert.Equal(new DateTime(2008, 3, 3), eve.Version.VersionDate);

                Station station = eve.GetStation(60000001);
                Assert.Equal("Tanoo I - Food Packaging", station.Name);
                Assert.Equal(new[] { "Bounty Missions", "Market" }, station.Operation.Services.ConvertAll(s => s.Name));
                Assert.Equal(5000000000L, station.Corporation.PublicShares);
                Assert.True(station.Corporation.Scattered);
                Assert.Equal("Caldari State", station.Corporation.Faction.Name);
                Assert.Equal(new[] { "Lashesih" }, station.SolarSystem.Jumps.ConvertAll(s => s.Name));
            }
        }
    }
}
