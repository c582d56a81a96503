/*
 * Tests the EveData loader against a shared SQLite database held by the "data" collection fixture.
 * It covers automatic schema and data updates, the raw query helpers, the typed lists and
 * get-by-id accessors, and the links that join entities. Nearly every test reads the one EveData
 * instance from the fixture and expects its data to be in place before the test starts. The cell
 * test writes only to a temporary table, and the update-failure test builds its own EveData
 * instances on separate database files. The assertions pin the exact contents of the fixture data,
 * so changing that data means changing these expected values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Eve.Data;
using Xunit;

namespace Eve.Tests
{
    /// <summary>
    /// The xUnit "data" collection gives these tests the shared Data fixture passed to the
    /// constructor. It also keeps them from running in parallel with other classes in that
    /// collection.
    /// </summary>
    [Collection("data")]
    public class EveDataTests
    {
        /// <summary>
        /// Gives the tests the fixture's server helpers for publishing updates and for the scratch
        /// folder and address.
        /// </summary>
        readonly Data data;
        readonly EveData eve;

        /// <summary>
        /// xUnit builds a new instance for each test, so these fields are reset per test from the
        /// same shared fixture.
        /// </summary>
        public EveDataTests(Data data)
        {
            this.data = data;
            eve = data.Eve;
        }

        [Fact]
        public void AutomaticUpdateAppliesSchemaAndGzipDataThenGivesVersion()
        {
            // This test makes no update call, so the version read here comes from updates the
            // fixture database already holds. The notes are those of the latest version.
            Eve.Data.Version version = eve.Version;

            Assert.Equal(3, version.VersionNumber);
            Assert.Equal(new DateTime(2008, 3, 3), version.VersionDate);
            Assert.Equal("Market orders", version.Notes);
            // The database keeps one dataVersion row per applied version, so three rows match
            // version number 3.
            Assert.Equal(3, (int)eve.ExecuteScalar("SELECT COUNT(*) FROM dataVersion"));
            // The three regions are Derelik, The Forge and Outer Ring, as the Lists test shows.
            Assert.Equal(3, eve.Regions.Count);
        }

        [Fact]
        public void SecondAutomaticUpdateSkipsAppliedVersions()
        {
            // A repeated run on the same database still returns true but adds no dataVersion row.
            // Versions already recorded are skipped, not applied again, and the solar system count
            // stays at the six listed in Lists.
            Assert.True(eve.AutomaticUpdate());

            Assert.Equal(3, (int)eve.ExecuteScalar("SELECT COUNT(*) FROM dataVersion"));
            Assert.Equal(6, eve.SolarSystems.Count);
        }

        [Fact]
        public void UpdateFailuresGoToOnUpdateExceptionWhoseAnswerDecides()
        {
            // The string returned here is used below as each database's update list address, and
            // it lists the SQL in the bad update file.
            string list = data.Server.PublishUpdates("bad", "tests/data/bad-update.sql");

            // Runs the same failing update twice. When the handler answers false the update goes
            // on past the failed query, and when it answers true the update stops there.
            foreach (bool stop in new[] { false, true })
            {
                // Each pass gets its own file, badFalse.db or badTrue.db from the bool's string
                // form, so the two runs start empty and don't share rows.
                EveData bad = new EveData(DatabaseType.SQLite, "Data Source=" + Path.Combine(data.Server.Folder, "bad" + stop + ".db"));
                bad.UpdateURL = list;
                List<string> failed = new List<string>();
                // The handler receives the failing query text and the exception, and its return
                // value decides whether the update stops. This one records every query it is
                // called for.
                bad.OnUpdateException += (query, e) => { failed.Add(query); return stop; };

                // Stopping makes AutomaticUpdate return false. Going on returns true even though
                // one query failed.
                Assert.Equal(!stop, bad.AutomaticUpdate());
                // Exactly one query in the bad script fails, and the handler is called once for
                // it.
                Assert.Equal(new[] { "THIS IS NOT SQL" }, failed);
                // After a stop, region "First" is still there, so work done before the failure
                // stays in the database. Going on also adds "Second".
                Assert.Equal(stop ? new[] { "First" } : new[] { "First", "Second" }, bad.Regions.ConvertAll(r => r.Name));
                // Stopping leaves the version at 1, while going on reaches 3.
                Assert.Equal(stop ? 1 : 3, bad.Version.VersionNumber);
            }

            // A fresh database whose update list address points at a path with no list published.
            EveData missing = new EveData(DatabaseType.SQLite, "Data Source=" + Path.Combine(data.Server.Folder, "missing.db"));
            missing.UpdateURL = "http://" + data.Server.Address + "/none/updatelist.xml";
            // With no handler attached, a missing list makes AutomaticUpdate return false instead
            // of throwing.
            Assert.False(missing.AutomaticUpdate());
            string reported = "";
            // reported starts as "" and is asserted null below. That proves the handler is called
            // for the missing list with a null query, and its true answer stops the update.
            missing.OnUpdateException += (query, e) => { reported = query; return true; };
            Assert.False(missing.AutomaticUpdate());
            Assert.Null(reported);
            // Nothing was applied, so the database has no version at all and Version is null.
            Assert.Null(missing.Version);
        }

        [Fact]
        public void CellsConvertFromBooleanDateTimeAndNull()
        {
            // A temp table keeps the shared data untouched. The columns use the BOOLEAN, DATETIME
            // and INT type names so each cell conversion is exercised.
            eve.ExecuteNonQuery("CREATE TEMP TABLE cells (flag BOOLEAN, at DATETIME, count INT)");
            // The flag is stored as 1, the time as text with 250 milliseconds, and count as NULL.
            eve.ExecuteNonQuery("INSERT INTO cells VALUES (1, '2008-03-01 12:00:00.250', NULL)");
            DbDataRowCollection rows = eve.ExecuteQuery("SELECT * FROM cells");

            // The cell is passed straight to Assert.True, so it converts to bool, and the stored 1
            // reads as true.
            Assert.True(rows[0]["flag"]);
            // The stored text is parsed into a DateTime and keeps its 250 milliseconds.
            Assert.Equal(new DateTime(2008, 3, 1, 12, 0, 0, 250), (DateTime)rows[0]["at"]);
            // A column's DefaultValue is a null cell, and casting that null cell to int gives 0
            // instead of throwing.
            Assert.True(rows.Columns["count"].DefaultValue.IsNull);
            Assert.Equal(0, (int)rows.Columns["count"].DefaultValue);
            // ExecuteScalar over the NULL count also casts to 0.
            Assert.Equal(0, (int)eve.ExecuteScalar("SELECT count FROM cells"));
        }

        [Fact]
        public void Lists()
        {
            // The expected orders are the ones the lists return for the fixture rows, so any
            // change to list ordering breaks these checks.
            Assert.Equal(new[] { "Caldari State", "Minmatar Republic" }, eve.Factions.ConvertAll(f => f.Name));
            Assert.Equal(new[] { 1000001, 1000002 }, eve.Corporations.ConvertAll(c => c.Id));
            Assert.Equal(new[] { 1, 4 }, eve.Agents.ConvertAll(a => a.Level));
            Assert.Equal(new[] { "Derelik", "The Forge", "Outer Ring" }, eve.Regions.ConvertAll(r => r.Name));
            Assert.Equal(new[] { "Kimotoro", "Otanuomi", "Lonely" }, eve.Constellations.ConvertAll(c => c.Name));
            Assert.Equal(new[] { "Tanoo", "Lashesih", "Perimeter", "Jita", "Urlen", "Hidden" }, eve.SolarSystems.ConvertAll(s => s.Name));
            // The second celestial has an empty spectral class rather than a null one, and it is
            // the locked one checked next.
            Assert.Equal(new[] { "G2 V", "" }, eve.Celestials.ConvertAll(c => c.SpectralClass));
            Assert.True(eve.Celestials[1].Locked);
            Assert.Equal(new[] { "Tanoo I - Food Packaging", "Perimeter II - Assembly Plant" }, eve.Stations.ConvertAll(s => s.Name));
        }

        [Fact]
        public void TypedGettersReadTheirRangeOnly()
        {
            // Each typed getter loads the object for an id of its own kind. The second block shows
            // ids of other kinds give null.
            Assert.Equal("Minmatar Republic", eve.GetFaction(500002).Name);
            Assert.Equal('S', eve.GetCorporation(1000002).Size);
            Assert.Equal(-5, eve.GetAgent(3000002).Quality);
            Assert.Equal(60.0, eve.GetRegion(10000002).Radius);
            Assert.Equal(35.0, eve.GetConstellation(20000002).Radius);
            Assert.Equal(0.9, eve.GetSolarSystem(30000004).Security);
            Assert.Equal(5778.0, eve.GetCelestialt(40000001).Temperature);
            Assert.Equal(25000, eve.GetStation(60000002).OfficeRentalCost);
            // GetObject chooses the class from the id, so 30000005 comes back as a SolarSystem.
            Assert.IsType<SolarSystem>(eve.GetObject(30000005));
            // GetObjectType is static, so it classifies from the number alone without touching a
            // database.
            Assert.Equal(EveObjectType.Station, EveData.GetObjectType(60000001));

            // 1000001 is a corporation id, as Lists shows, so GetFaction returns null instead of
            // an object of another kind.
            Assert.Null(eve.GetFaction(1000001));
            // 30000001 is the solar system Tanoo, so it is not found as a station.
            Assert.Null(eve.GetStation(30000001));
            // An id of the solar system kind that has no row still gives null.
            Assert.Null(eve.GetSolarSystem(30000099));
            // An id that fits no kind gives null from GetObject.
            Assert.Null(eve.GetObject(99));
        }

        [Fact]
        public void GetPropertyForEveryPropertyType()
        {
            // Holds one id per property type that exists in the fixture data.
            Dictionary<EvePropertyType, int> ids = new Dictionary<EvePropertyType, int>
            {
                { EvePropertyType.Type, 587 }, { EvePropertyType.AgentType, 4 }, { EvePropertyType.Division, 22 },
                { EvePropertyType.Operation, 2 }, { EvePropertyType.StationType, 1530 }, { EvePropertyType.Graphic, 1002 },
                { EvePropertyType.CorporateActivity, 2 }, { EvePropertyType.Group, 365 }, { EvePropertyType.Race, 2 },
                { EvePropertyType.Category, 16 }, { EvePropertyType.MarketGroup, 61 }, { EvePropertyType.Ancestry, 1 },
                { EvePropertyType.Bloodline, 1 }, { EvePropertyType.AssemblyLine, 100001 }, { EvePropertyType.AssemblyLineType, 10 },
                { EvePropertyType.CharacterAttribute, 1 }, { EvePropertyType.Attribute, 54 }, { EvePropertyType.BlueprintType, 688 },
                { EvePropertyType.Career, 1 }, { EvePropertyType.CareerSpeciality, 11 }, { EvePropertyType.ControlTowerResourcePurpose, 4 },
                { EvePropertyType.Effect, 10 }, { EvePropertyType.Flag, 4 }, { EvePropertyType.InstallationType, 1 },
                { EvePropertyType.Landmark, 1 }, { EvePropertyType.MetaGroup, 1 }, { EvePropertyType.RAMActivity, 3 },
                { EvePropertyType.RAMCompletedStatus, 1 }, { EvePropertyType.School, 1 }, { EvePropertyType.Service, 4 },
                { EvePropertyType.Unit, 2 }, { EvePropertyType.Universe, 9 },
            };
            // Fails as soon as EvePropertyType gains a value without a matching entry here, so
            // every property type stays covered.
            Assert.Equal(Enum.GetValues<EvePropertyType>().Length, ids.Count);

            foreach (KeyValuePair<EvePropertyType, int> id in ids)
            {
                EveProperty property = eve.GetProperty(id.Value, id.Key);
                // The message names the type and id that failed to load.
                Assert.True(property != null, id.Key + " " + id.Value);
                Assert.Equal(id.Key, property.PropertyType);
                Assert.Equal(id.Value, property.Id);
            }

            Assert.Equal("Rifter", eve.GetType(587).Name);
            // The casts show GetProperty returns the subclass that matches the requested property
            // type.
            Assert.Equal("ResearchAgent", ((AgentType)eve.GetProperty(4, EvePropertyType.AgentType)).Type);
            Assert.Equal("Chief Distributor", ((Division)eve.GetProperty(22, EvePropertyType.Division)).Leader);
            Assert.Equal("Reinforce", ((ControlTowerResourcePurpose)eve.GetProperty(4, EvePropertyType.ControlTowerResourcePurpose)).Text);
            Assert.Equal("Location", ((Flag)eve.GetProperty(4, EvePropertyType.Flag)).Type);
            Assert.Equal("Delivered", ((RAMCompletedStatus)eve.GetProperty(1, EvePropertyType.RAMCompletedStatus)).Text);
            Assert.Equal("kg", ((Unit)eve.GetProperty(2, EvePropertyType.Unit)).DisplayName);
            Assert.Equal(-200.0, ((Universe)eve.GetProperty(9, EvePropertyType.Universe)).Minimum.y);
            // An id with no row gives null, not an exception.
            Assert.Null(eve.GetProperty(12345, EvePropertyType.Race));
        }

        [Fact]
        public void MapAndRouteLinks()
        {
            // 30000001 is Tanoo, and most of the map checks start from it.
            SolarSystem tanoo = eve.GetSolarSystem(30000001);

            Assert.Equal("Derelik", tanoo.Region.Name);
            Assert.Equal("Kimotoro", tanoo.Constellation.Name);
            Assert.Equal("Caldari State", tanoo.Faction.Name);
            Assert.True(tanoo.ConstellationCapital);
            // Jumps lists neighbouring systems: Tanoo links only to Lashesih, while Lashesih links
            // back to Tanoo and to Perimeter and Urlen.
            Assert.Equal(new[] { "Lashesih" }, tanoo.Jumps.ConvertAll(s => s.Name));
            // The security rating entry describes the jump from Tanoo to Lashesih, and 0.9 belongs
            // to the target system.
            Assert.Equal(0.9, tanoo.SecurityRatings[0].ToSecurityRating);
            Assert.Equal("Lashesih", tanoo.SecurityRatings[0].ToSolarSystem.Name);
            Assert.Equal(new[] { "Tanoo", "Perimeter", "Urlen" }, eve.GetSolarSystem(30000002).Jumps.ConvertAll(s => s.Name));

            Region derelik = tanoo.Region;
            // Regions and constellations have their own jump lists next to the solar system ones.
            Assert.Equal(new[] { "The Forge" }, derelik.Jumps.ConvertAll(r => r.Name));
            Assert.Equal(-20.0, derelik.Minimum.y);
            Assert.Equal("Minmatar Republic", eve.GetRegion(10000003).Faction.Name);

            Constellation kimotoro = tanoo.Constellation;
            Assert.Equal(new[] { "Otanuomi" }, kimotoro.Jumps.ConvertAll(c => c.Name));
            Assert.Equal("Derelik", kimotoro.Region.Name);
            Assert.Equal(new DateTime(2007, 5, 8, 10, 0, 0), kimotoro.GraceDateTime);

            // The landmark's LocationObject is loosely typed, and here it resolves to a solar
            // system.
            Landmark crash = (Landmark)eve.GetProperty(1, EvePropertyType.Landmark);
            Assert.Equal("Tanoo", ((SolarSystem)crash.LocationObject).Name);
            Assert.Equal("crash.png", crash.URL2d);
        }

        [Fact]
        public void StationAndOperationLinks()
        {
            Station station = eve.GetStation(60000001);

            Assert.Equal("Food Packaging", station.Operation.Name);
            Assert.Equal("Agriculture", station.Operation.Activity.Name);
            Assert.Equal(new[] { "Bounty Missions", "Market" }, station.Operation.Services.ConvertAll(s => s.Name));
            // An operation links to station types per race, and here the Minmatar one is 1530.
            Assert.Equal(1530, station.Operation.MinmatarStationType.Id);
            Assert.Equal(2.5, station.StationType.DockEntry.y);
            // The station type reaches its docking bay graphic and that graphic's explosion
            // graphic.
            Assert.Equal("Explosion", station.StationType.DockingBayGraphic.Explosion.Description);
            Assert.False(station.StationType.Conquerable);
            Assert.Equal(1000001, station.Corporation.Id);
            Assert.Equal("Tanoo", station.SolarSystem.Name);
            Assert.Equal("Kimotoro", station.Constellation.Name);
            Assert.Equal("Derelik", station.Region.Name);
            Assert.Equal(new DateTime(2006, 6, 1, 12, 0, 0), station.OwnershipDateTime);
            // Station 60000002 has no capital station value, and it reads as DateTime.MinValue
            // rather than null.
            Assert.Equal(DateTime.MinValue, eve.GetStation(60000002).CapitalStation);

            Service market = (Service)eve.GetProperty(2, EvePropertyType.Service);
            // Services link back to every operation that offers them, across stations.
            Assert.Equal(new[] { "Food Packaging", "Assembly Plant" }, market.Operations.ConvertAll(o => o.Name));
        }

        [Fact]
        public void CorporationAndAgentLinks()
        {
            Corporation corp = eve.GetCorporation(1000001);

            Assert.Equal("Agriculture", corp.MainActivity.Name);
            Assert.Equal("Construction", corp.SecondaryActivity.Name);
            Assert.Equal('G', corp.Extent);
            Assert.Equal("Jita", corp.SolarSystem.Name);
            // Public shares are read as a long, so values past the int range are kept.
            Assert.Equal(5000000000L, corp.PublicShares);
            Assert.True(corp.Scattered);
            // Investors come in stored order. Each investor may be a Corporation or a Faction, as
            // the two checks after this one show.
            Assert.Equal(new[] { 30, 20 }, corp.Investors.ConvertAll(i => i.Shares));
            Assert.IsType<Corporation>(corp.Investors[0].Investor);
            Assert.IsType<Faction>(corp.Investors[1].Investor);
            Assert.Equal(1000002, corp.Friend.Id);
            // Enemy is loosely typed, and here it is a Faction.
            Assert.Equal("Minmatar Republic", ((Faction)corp.Enemy).Name);
            Assert.Equal(new[] { "Distribution", "Mining" }, corp.Divisions.ConvertAll(d => d.Division.Name));
            Assert.Equal(3000001, corp.Divisions[0].Leader.Id);
            Assert.Equal("Science", corp.ResearchFields[0].Skill.Name);
            Assert.Equal(0.75, corp.TradeItems[0].SupplyDemand);
            Assert.Equal("Tritanium", corp.TradeItems[0].Item.Name);

            Faction caldari = corp.Faction;
            Assert.Equal(new[] { "Caldari", "Minmatar" }, caldari.Races.ConvertAll(r => r.Name));
            Assert.Equal("Spirits", caldari.Contraband[0].Type.Name);
            Assert.Equal(1.5, caldari.Contraband[0].FineByValue);
            Assert.Equal(1000001, caldari.Corporation.Id);
            Assert.Equal("Jita", caldari.SolarSystem.Name);

            Agent agent = eve.GetAgent(3000001);
            Assert.Equal("Distribution", agent.Division.Name);
            Assert.Equal("Tanoo I - Food Packaging", agent.Station.Name);
            Assert.Equal(1000001, agent.Corporation.Id);
            Assert.Equal("BasicAgent", agent.AgentType.Type);
            // The agent's indexer looks up a configuration key and returns an entry with a Value.
            // An unknown key gives null.
            Assert.Equal("Ensign", agent["pilot's rank"].Value);
            Assert.Null(agent["missing"]);
            // The keys are sorted before comparing, so the test does not depend on the order they
            // come back in.
            Assert.Equal(new[] { "greeting", "pilot's rank" }, agent.ConfigurationKeys.OrderBy(k => k));
        }

        [Fact]
        public void CharacterCreationLinks()
        {
            Race caldari = (Race)eve.GetProperty(1, EvePropertyType.Race);
            Assert.Equal("Science", caldari.BaseSkill.Name);
            // Race skills carry a level count per skill, in stored order.
            Assert.Equal(new[] { 3, 1 }, caldari.Skills.ConvertAll(s => s.Levels));
            Assert.Equal("Research", caldari.Skills[1].Skill.Name);
            Assert.Equal("Hull", caldari.Graphic.Description);

            Bloodline deteis = (Bloodline)eve.GetProperty(1, EvePropertyType.Bloodline);
            Assert.Equal("Caldari", deteis.Race.Name);
            Assert.Equal("Merlin", deteis.Ship.Name);
            Assert.Equal(1000001, deteis.Coporation.Id);
            // Bloodline and ancestry list the same two skills in opposite orders, so each keeps
            // its own ordering.
            Assert.Equal(new[] { "Science", "Research" }, deteis.Skills.ConvertAll(t => t.Name));

            Ancestry ancestry = (Ancestry)eve.GetProperty(1, EvePropertyType.Ancestry);
            Assert.Equal("Deteis", ancestry.Bloodline.Name);
            Assert.Equal(new[] { "Research", "Science" }, ancestry.Skills.ConvertAll(t => t.Name));

            Career career = (Career)eve.GetProperty(1, EvePropertyType.Career);
            Assert.Equal("Caldari", career.Race.Name);
            Assert.Equal("State War Academy", career.School.name);
            Assert.Equal(new[] { 2, 1 }, career.Skills.ConvertAll(s => s.Levels));

            CareerSpeciality trader = (CareerSpeciality)eve.GetProperty(11, EvePropertyType.CareerSpeciality);
            Assert.Equal("Business", trader.Career.Name);
            Assert.Equal("Research", trader.Skills[0].Skill.Name);
            Assert.Equal(3, trader.Skills[0].Levels);

            School school = (School)eve.GetProperty(1, EvePropertyType.School);
            // School agents keep stored order, 3000002 before 3000001, while the tutorial agent is
            // the second of them.
            Assert.Equal(3000002, school.Agents[0].Id);
            Assert.Equal(3000001, school.Agents[1].Id);
            Assert.Equal(3000001, school.TutorialAgent.Id);
            Assert.Equal(4, school.NewAgent.Level);
            Assert.Equal(1000001, school.Corporation.Id);
            Assert.Equal("Business", school.Career.Name);
            Assert.Equal("Affects trade.", ((CharacterAttribute)eve.GetProperty(1, EvePropertyType.CharacterAttribute)).Notes);
        }

        [Fact]
        public void ItemAndDogmaLinks()
        {
            Eve.Data.Type rifter = eve.GetType(587);
            Assert.Equal("Frigate", rifter.Group.Name);
            Assert.Equal("Ship", rifter.Group.Category.Name);
            Assert.Equal("Minmatar", rifter.Race.Name);
            Assert.Equal("Ships", rifter.MarketGroup.Parent.Name);
            // Walking the market group parents ends at a top group whose Parent is null.
            Assert.Null(rifter.MarketGroup.Parent.Parent);
            // The group's type list includes Rifter and four other types in the fixture.
            Assert.Equal(5, rifter.Group.Types.Count);
            // Each attribute row carries both a float and an integer value, and the attribute
            // decides which one applies.
            Assert.Equal(1067000.0, rifter.Attributes[0].Float);
            Assert.Equal(15000, rifter.Attributes[1].Integer);
            Assert.Equal("m", rifter.Attributes[1].Attribute.Unit.DisplayName);
            // An attribute can name another attribute as its maximum, here mass.
            Assert.Equal("mass", rifter.Attributes[1].Attribute.Max.Name);
            Assert.True(rifter.Attributes[1].Attribute.HighIsGood);
            Assert.True(rifter.Effects[0].IsDefault);
            Assert.Equal("targetAttack", rifter.Effects[0].Effect.Name);
            // An effect links to an attribute for its NPC activation chance.
            Assert.Equal("maxRange", rifter.Effects[0].Effect.NPCActivationChance.Name);
            // Rifter has no meta group, while its Tech II counterpart below does.
            Assert.Null(rifter.MetaGroup);

            Eve.Data.Type merlin2 = eve.GetType(11400);
            Assert.Equal("Merlin", merlin2.MetaTypeParent.Name);
            Assert.Equal("Tech II", merlin2.MetaGroup.Name);
            // MetaTypeChildren is the reverse of MetaTypeParent: Merlin lists Merlin II.
            Assert.Equal(new[] { "Merlin II" }, eve.GetType(603).MetaTypeChildren.ConvertAll(t => t.Name));
            Assert.Equal("Merlin", ((MetaGroup)eve.GetProperty(2, EvePropertyType.MetaGroup)).MetaTypes[0].Parent.Name);

            // Each control tower resource entry links a purpose, the resource type and an optional
            // faction.
            List<ControlTowerResource> fuel = eve.GetType(12235).ControlTowerResources;
            Assert.Equal(new[] { "Online", "Reinforce" }, fuel.ConvertAll(r => r.Purpose.Text));
            Assert.Equal("Strontium Clathrates", fuel[1].Resource.Name);
            Assert.Equal("Caldari State", fuel[1].Faction.Name);

            List<TypeReaction> reaction = eve.GetType(16634).ReactionTypes;
            // The Input flag separates reaction inputs, true, from outputs, false.
            Assert.Equal(new[] { true, false }, reaction.ConvertAll(r => r.Input));
            Assert.Equal("Enriched Uranium", reaction[1].Material.Name);

            // Blueprint 689 makes Merlin II, its parent blueprint makes Rifter, and that blueprint
            // has no parent.
            BlueprintType blueprint = (BlueprintType)eve.GetProperty(689, EvePropertyType.BlueprintType);
            Assert.Equal("Merlin II", blueprint.Product.Name);
            Assert.Equal("Rifter", blueprint.Parent.Product.Name);
            Assert.Null(blueprint.Parent.Parent);
        }

        [Fact]
        public void IndustryLinks()
        {
            AssemblyLine line = (AssemblyLine)eve.GetProperty(100001, EvePropertyType.AssemblyLine);
            Assert.Equal("Basic Ship Manufacturing", line.AssemblyLineType.Name);
            // Container, Owner and OldOwner are loosely typed. Here they are a Station, a
            // Corporation and null.
            Assert.IsType<Station>(line.Container);
            Assert.IsType<Corporation>(line.Owner);
            Assert.Null(line.OldOwner);
            Assert.Equal("Manufacturing", line.Activity.Name);
            Assert.Equal(new DateTime(2008, 2, 1, 8, 0, 0), line.NextFreeTime);

            AssemblyLineType type = line.AssemblyLineType;
            // Each line type lists the stations that offer it, with station type, location and
            // cost history.
            AssemblyLineStation at = type.Stations[0];
            Assert.Equal(60000001, at.Station.Id);
            Assert.Equal(1529, at.StationType.Id);
            Assert.Equal("Derelik", at.Region.Name);
            Assert.Equal("Tanoo", at.SolarSystem.Name);
            // The cost logs come in date order.
            Assert.Equal(new[] { new DateTime(2008, 1, 1), new DateTime(2008, 1, 2) }, at.CostLogs.ConvertAll(c => c.DateTime));
            // Category details hold multipliers per category. Category 6 has a time multiplier of
            // 1.2.
            Assert.Equal(1.2, type.GetCategoryDetails((Category)eve.GetProperty(6, EvePropertyType.Category)).TimeMultiplier);
            Assert.Equal("Frigate", type.GetGroupDetails((Group)eve.GetProperty(25, EvePropertyType.Group)).Group.Name);
            // A group with no details row for this line type gives null.
            Assert.Null(type.GetGroupDetails((Group)eve.GetProperty(18, EvePropertyType.Group)));
            // A station's assembly lines are indexed by line type, and the entry gives how many
            // lines it has.
            Assert.Equal(5, eve.GetStation(60000001).AssemblyLines[type].Quantity);

            // TL2Materials is keyed by activity, and the lookup below uses an activity fetched
            // separately through GetProperty. The check depends on that activity matching a key in
            // the dictionary.
            Dictionary<RAMActivity, List<TL2MaterialForTypeWithActivity>> materials = eve.GetType(11400).TL2Materials;
            List<TL2MaterialForTypeWithActivity> build = materials[(RAMActivity)eve.GetProperty(1, EvePropertyType.RAMActivity)];
            Assert.Equal(new[] { "Tritanium", "Enriched Uranium" }, build.ConvertAll(m => m.Material.Name));
            Assert.Equal(1000, build[0].Quantity);
            Assert.Equal("Basic Ship Manufacturing", ((InstallationType)eve.GetProperty(1, EvePropertyType.InstallationType)).AssemblyLineType.Name);
        }
    }
}
