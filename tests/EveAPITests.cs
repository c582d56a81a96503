/*
 * Tests each EveAPI call by copying saved response documents into a folder of their own on the
 * shared local file server and pointing the static EveAPIURL at that folder. Account builds an
 * EveAPI for a given user and character with its own cache file, so cache effects stay within one
 * test. Several tests delete the served file after a first call and expect ResultCached, showing
 * the answer now comes from a cache. Document builds small envelopes for the error, idle and
 * version cases. Because each test rewrites static settings, the tests rely on xUnit running the
 * tests of one class one after another.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Eve.API;
using Xunit;

namespace Eve.Tests
{
    /// <summary>
    /// Every call of EveAPI against the stand-in, serving the documents in stubs/api.
    /// </summary>
    public class EveAPITests : IClassFixture<Server>
    {
        /// <summary>
        /// Shared by all tests of this class; its folder holds both the served documents and the
        /// cache files.
        /// </summary>
        readonly Server server;

        /// <summary>
        /// xUnit builds a new instance for each test, so these static settings are reapplied before
        /// every test while the Server fixture is created once for the class.
        /// </summary>
        public EveAPITests(Server server)
        {
            this.server = server;
            // StaticCacheFile is static, so every test in this class shares one static cache file
            // in the server folder, and CorruptStaticCacheIsReadAsNoCache overwrites it.
            EveAPI.StaticCacheFile = Path.Combine(server.Folder, "static.dat");
            // The service writes a dot before decimals; read its numbers where a comma stands there.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        }

        /// <summary>
        /// Copies the given documents under a folder of their own and points EveAPI at it.
        /// </summary>
        string Serve(string prefix, params string[] docs)
        {
            // Copies each document from stubs/api into prefix/doc inside the server folder.
            foreach (string doc in docs)
                server.Copy(Path.Combine(prefix, doc), "stubs/api/" + doc);
            // A distinct prefix per test gives each its own URL, so no test is answered with
            // another test's documents.
            EveAPI.EveAPIURL = server.Address + "/" + prefix;
            // Returned so a test can delete served files and force a cached answer.
            return Path.Combine(server.Folder, prefix);
        }

        EveAPI Account(int userId, int characterId)
        {
            EveAPI api = new EveAPI(userId, "key", characterId);
            // Each test uses its own user id, so the per-user cache files never mix answers
            // between tests.
            api.UserCacheFile = Path.Combine(server.Folder, "user" + userId + ".dat");
            return api;
        }

        [Fact]
        public void SkillTreeIsParsedAndThenServedFromTheCache()
        {
            string folder = Serve("skills", "eve/SkillTree.xml.aspx");
            List<SkillGroup> groups;

            Assert.Equal(EveAPI.ErrorCode.Success, EveAPI.GetSkillTree(out groups).Code);
            // Deleting the served file means the second call can only be answered from the cache,
            // which ResultCached confirms.
            File.Delete(Path.Combine(folder, "eve/SkillTree.xml.aspx"));
            List<SkillGroup> cached;
            Assert.Equal(EveAPI.ErrorCode.ResultCached, EveAPI.GetSkillTree(out cached).Code);

            // Running the same checks on the fresh and the cached lists shows the cache keeps
            // names, ids, attributes, requirements and bonuses.
            foreach (List<SkillGroup> tree in new[] { groups, cached })
            {
                Assert.Equal(new[] { "Corporation Management", "Science" }, tree.ConvertAll(g => g.Group.Name));
                Skill anchoring = tree[0].Skills[0];
                Assert.Equal("Anchoring", anchoring.Name);
                Assert.Equal(11584, anchoring.TypeId);
                Assert.Equal(266, anchoring.GroupId);
                Assert.Equal(Eve.API.Attribute.Memory, anchoring.PrimaryAttribute);
                Assert.Equal(Eve.API.Attribute.Charisma, anchoring.SecondaryAttribute);
                Assert.Equal(new Dictionary<int, int> { { 3363, 2 }, { 3359, 3 } }, anchoring.RequiredSkills);
                // Bonus values stay strings, so the comparison uses the text -5 rather than a
                // number.
                Assert.Equal("-5", anchoring.Bonuses["anchoringDelayBonus"]);
                Assert.Equal(2, tree[1].Skills.Count);
            }
        }

        [Fact]
        public void RefTypes()
        {
            Serve("reftypes", "eve/RefTypes.xml.aspx");
            Dictionary<int, string> refTypes;

            Assert.Equal(EveAPI.ErrorCode.Success, EveAPI.GetRefTypes(out refTypes).Code);
            Assert.Equal(4, refTypes.Count);
            Assert.Equal("Market Transaction", refTypes[2]);
        }

        [Fact]
        public void CorruptStaticCacheIsReadAsNoCache()
        {
            Serve("corrupt", "eve/RefTypes.xml.aspx");
            // Overwrites the shared static cache file with text that is not a cache.
            File.WriteAllText(EveAPI.StaticCacheFile, "not a cache");
            // Clears the private static flag staticCacheRetrieved through reflection so the next
            // call does not rely on a cache already loaded by earlier tests.
            typeof(EveAPI).GetField("staticCacheRetrieved", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            Dictionary<int, string> refTypes;

            // The return code is not checked; only the four served entries matter, showing the
            // unreadable cache did not stop the call.
            EveAPI.GetRefTypes(out refTypes);
            Assert.Equal(4, refTypes.Count);
        }

        [Fact]
        public void Sovereignty()
        {
            Serve("sovereignty", "map/Sovereignty.xml.aspx");
            List<Eve.API.SolarSystem> systems;

            Assert.Equal(EveAPI.ErrorCode.Success, EveAPI.GetSovereignty(out systems).Code);
            Assert.Equal(3, systems.Count);
            Assert.Equal("Q-02UL", systems[2].Name);
            Assert.Equal(30000481, systems[2].Id);
            Assert.Equal(824518128, systems[2].AllianceId);
            Assert.Equal(4, systems[2].SovereigntyLevel);
            // The first system is held by a faction, while the third carries an alliance id and a
            // sovereignty level.
            Assert.Equal(500007, systems[0].FactionId);
        }

        [Fact]
        public void Characters()
        {
            Serve("characters", "account/Characters.xml.aspx");
            List<CharacterInfo> chars;

            // Character id 0 is enough for the account-level character list.
            Assert.Equal(EveAPI.ErrorCode.Success, Account(1, 0).GetCharacters(out chars).Code);
            Assert.Equal(new[] { "Mary", "Marcus" }, chars.ConvertAll(c => c.Character.Name));
            Assert.Equal(150302299, chars[1].Character.Id);
            Assert.Equal("Marcus Corp", chars[1].Corporation.Name);
            Assert.Equal(150333466, chars[1].Corporation.Id);
        }

        [Fact]
        public void CharacterSheet()
        {
            Serve("sheet", "char/CharacterSheet.xml.aspx");
            CharacterSheet sheet;

            // Character calls need both a user id and a character id, and the sheet must report
            // the character that was asked for.
            Assert.Equal(EveAPI.ErrorCode.Success, Account(2, 150267069).GetCharacterSheet(out sheet).Code);
            Assert.Equal(150267069, sheet.CharacterId);
            Assert.Equal("Mary", sheet.Name);
            Assert.Equal("Civire", sheet.Bloodline);
            Assert.Equal("Starbase Anchoring Corp", sheet.CorporationName);
            Assert.Equal(190210393.87, sheet.WalletBalance);
            Assert.Equal(2, sheet.Implants.Count);
            Assert.Equal(Eve.API.Attribute.Intelligence, sheet.Implants[1].Attribute);
            Assert.Equal("Neural Boost - Standard", sheet.Implants[1].Name);
            Assert.Equal(4, sheet.Implants[1].Value);
            Assert.Equal(12, sheet.Attributes[Eve.API.Attribute.Perception]);
            Assert.Equal(10, sheet.Attributes[Eve.API.Attribute.Willpower]);
            Assert.Equal(3, sheet.Skills.Count);
            Assert.Equal(3413, sheet.Skills[1].TypeId);
            Assert.Equal(5, sheet.Skills[1].Level);
            Assert.Equal(256000, sheet.Skills[1].SkillPoints);
        }

        [Fact]
        public void SkillInTrainingWhenTrainingAndWhenNot()
        {
            Serve("training", "char/SkillInTraining.xml.aspx");
            SkillTraining training;

            Assert.Equal(EveAPI.ErrorCode.Success, Account(3, 150267069).GetSkillInTraining(out training).Code);
            Assert.True(training.SkillInTraining);
            Assert.Equal(3305, training.SkillTypeId);
            Assert.Equal(4, training.TrainingToLevel);
            Assert.Equal(45255, training.DestinationSkillPoints);
            Assert.Equal(new DateTime(2008, 3, 2, 4, 32, 15), training.EndTime);

            // A minimal hand-built document under the idle prefix covers the not-training case,
            // asked for with another character of the same user id.
            server.Put("idle/char/SkillInTraining.xml.aspx", Document("<result><skillInTraining>0</skillInTraining></result>"));
            EveAPI.EveAPIURL = server.Address + "/idle";
            Assert.Equal(EveAPI.ErrorCode.Success, Account(3, 150302299).GetSkillInTraining(out training).Code);
            Assert.False(training.SkillInTraining);
            // When no skill is training, SkillTypeId stays at 0.
            Assert.Equal(0, training.SkillTypeId);
        }

        [Fact]
        public void WalletJournalOfCharacterAndCorporation()
        {
            Serve("journal", "char/WalletJournal.xml.aspx", "corp/WalletJournal.xml.aspx");
            EveAPI api = Account(4, 150267069);
            List<WalletJournalEntry> journal;

            Assert.Equal(EveAPI.ErrorCode.Success, api.GetWalletJournal(WalletAccountKey.Character, 0, out journal).Code);
            Assert.Equal(3, journal.Count);
            Assert.Equal(-8396.99, journal[0].Amount);
            // Owner picks one party of the entry by its role.
            Assert.Equal("Secure Commerce Commission", journal[0].Owner(TransactionOwner.Buyer).Name);
            Assert.Equal(new[] { "Jita IV - Moon 4", "Tritanium" }, journal[1].Arguments.ConvertAll(a => a.Name));
            Assert.Equal(34, journal[1].Arguments[1].Id);
            // An entry without arguments yields an empty list rather than null.
            Assert.Empty(journal[2].Arguments);
            Assert.Equal("For the fuel", journal[2].Reason);

            // CorporateMaster switches the same api object to the corp document, which holds two
            // entries.
            Assert.Equal(EveAPI.ErrorCode.Success, api.GetWalletJournal(WalletAccountKey.CorporateMaster, 0, out journal).Code);
            Assert.Equal(2, journal.Count);
            Assert.Equal(1575345222, journal[0].RefId);
            Assert.Equal(37, journal[0].RefTypeId);
            Assert.Equal(40000000.00, journal[0].Balance);
        }

        [Fact]
        public void WalletTransactionsOfCharacterAndCorporation()
        {
            Serve("transactions", "char/WalletTransactions.xml.aspx", "corp/WalletTransactions.xml.aspx");
            EveAPI api = Account(5, 150267069);
            List<WalletTransaction> trans;

            Assert.Equal(EveAPI.ErrorCode.Success, api.GetWalletTransactions(WalletAccountKey.Character, 0, out trans).Code);
            Assert.Equal(2, trans.Count);
            Assert.Equal(5, trans[0].Quantity);
            Assert.Equal(100.50, trans[0].Price);
            Assert.Equal("Heavy Missile Launcher I", trans[0].Type.Name);
            Assert.Equal("sell", trans[0].TransactionType);
            Assert.Equal(60004588, trans[1].Station.Id);

            // Corporate2 reads the corp document, so the type and parties differ from the
            // character call.
            Assert.Equal(EveAPI.ErrorCode.Success, api.GetWalletTransactions(WalletAccountKey.Corporate2, 0, out trans).Code);
            Assert.Equal("Control Tower", trans[0].Type.Name);
            Assert.Equal("Marcus", trans[1].Character.Name);
            Assert.Equal(150302299, trans[1].Client.Id);
        }

        [Fact]
        public void WalletBalancesOfCharacterAndCorporation()
        {
            Serve("balances", "char/AccountBalance.xml.aspx", "corp/AccountBalance.xml.aspx");
            EveAPI api = Account(6, 150267069);
            Dictionary<WalletAccountKey, WalletAccount> balance;

            // false returns only the character's wallet, while true returns the corporation's
            // accounts, three in this document.
            Assert.Equal(EveAPI.ErrorCode.Success, api.GetWalletBalances(false, out balance).Code);
            Assert.Equal(190210393.87, balance[WalletAccountKey.Character].Balance);
            Assert.Equal(4807144, balance[WalletAccountKey.Character].Id);

            Assert.Equal(EveAPI.ErrorCode.Success, api.GetWalletBalances(true, out balance).Code);
            Assert.Equal(3, balance.Count);
            Assert.Equal(40000000.00, balance[WalletAccountKey.CorporateMaster].Balance);
            Assert.Equal(2500000.50, balance[WalletAccountKey.Corporate2].Balance);
        }

        [Fact]
        public void MemberTracking()
        {
            Serve("members", "corp/MemberTracking.xml.aspx");
            List<MemberTracking> track;

            Assert.Equal(EveAPI.ErrorCode.Success, Account(7, 150267069).GetMemberTrackingData(out track).Code);
            Assert.Equal(2, track.Count);
            Assert.Equal("CEO", track[0].Title);
            // Roles holds the largest long, so it is parsed as a 64-bit value.
            Assert.Equal(long.MaxValue, track[0].Roles);
            Assert.Equal("Jita IV - Moon 4", track[0].Base.Name);
            Assert.Equal(new DateTime(2008, 2, 28, 23, 45, 0), track[1].Logoff);
            Assert.Equal("Rifter", track[1].ShipType.Name);
        }

        [Fact]
        public void UserCacheSurvivesANewObjectForTheSameUser()
        {
            string folder = Serve("usercache", "account/Characters.xml.aspx");
            List<CharacterInfo> chars;

            Assert.Equal(EveAPI.ErrorCode.Success, Account(8, 0).GetCharacters(out chars).Code);
            File.Delete(Path.Combine(folder, "account/Characters.xml.aspx"));

            // With the document deleted, a fresh EveAPI for the same user must still return
            // ResultCached and the earlier content.
            Assert.Equal(EveAPI.ErrorCode.ResultCached, Account(8, 0).GetCharacters(out chars).Code);
            Assert.Equal("Marcus", chars[1].Character.Name);
        }

        [Fact]
        public void ErrorDocumentGivesItsCodeAndMessage()
        {
            // The document carries code 203 as an attribute and the message as its text; the test
            // expects both back unchanged in Error.
            server.Put("error/account/Characters.xml.aspx", Document("<error code=\"203\">Authentication failure.</error>"));
            EveAPI.EveAPIURL = server.Address + "/error";
            List<CharacterInfo> chars;

            EveAPI.Error error = Account(9, 0).GetCharacters(out chars);
            Assert.Equal(203, (int)error.Code);
            Assert.Equal("Authentication failure.", error.Message);
        }

        [Fact]
        public void DocumentOfANewerVersionIsUnsupported()
        {
            // Swapping the version attribute is the only difference from a valid empty result, so
            // UnsupportedVersion can only come from that number.
            server.Put("version/account/Characters.xml.aspx", Document("<result />").Replace("version=\"1\"", "version=\"2\""));
            EveAPI.EveAPIURL = server.Address + "/version";
            List<CharacterInfo> chars;

            Assert.Equal(EveAPI.ErrorCode.UnsupportedVersion, Account(10, 0).GetCharacters(out chars).Code);
        }

        /// <summary>
        /// Wraps a result or error body in a version 1 eveapi envelope with currentTime and
        /// cachedUntil, the shape the hand-built documents in these tests share.
        /// </summary>
        static string Document(string body)
        {
            return "<eveapi version=\"1\"><currentTime>2008-03-01 12:00:00</currentTime>" + body + "<cachedUntil>2008-03-01 13:00:00</cachedUntil></eveapi>";
        }
    }
}
