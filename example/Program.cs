// Example caller of Eve.API, Eve.Data and Eve.Utility, run against the stand-in (see README).
// Usage: Eve.Example <stand-in address> <SQLite file> <market export>
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using Eve.API;
using Eve.Data;
using Eve.Utility;

/// <summary>
/// Runs the API calls, then the static data update, then the route and market steps; the
/// per-character calls depend on the id taken from GetCharacters, and the route depends on the data
/// update.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // Eve.API: one account of the stand-in's documents
        EveAPI.EveAPIURL = args[0] + "/stubs/api";
        // Account-level object for user 1; no character is chosen yet.
        EveAPI api = new EveAPI(1, "key");
        List<CharacterInfo> chars;
        if (Check(api.GetCharacters(out chars)))
        {
            foreach (CharacterInfo info in chars)
                Console.WriteLine("Character: " + info.Character.Name + " (" + info.Corporation.Name + ")");
            // Picks the first character for the sheet, training and balance calls below; if
            // GetCharacters fails this is skipped, and an empty list would make chars[0] throw.
            api.CharacterId = chars[0].Character.Id;
        }
        CharacterSheet sheet;
        if (Check(api.GetCharacterSheet(out sheet)))
            Console.WriteLine("Sheet: " + sheet.Name + ", " + sheet.CorporationName + ", balance " + sheet.WalletBalance + ", " + sheet.Skills.Count + " skills");
        SkillTraining training;
        if (Check(api.GetSkillInTraining(out training)))
            Console.WriteLine(training.SkillInTraining ? "Training: skill " + training.SkillTypeId + " to level " + training.TrainingToLevel + " until " + training.EndTime : "Training: none");
        Dictionary<WalletAccountKey, WalletAccount> balances;
        // false asks for the character's own wallet rather than the corporation's accounts.
        if (Check(api.GetWalletBalances(false, out balances)))
            foreach (KeyValuePair<WalletAccountKey, WalletAccount> account in balances)
                Console.WriteLine("Wallet " + account.Key + ": " + account.Value.Balance);
        List<SkillGroup> groups;
        // Static call, made without the account object.
        if (Check(EveAPI.GetSkillTree(out groups)))
            Console.WriteLine("Skill tree: " + groups.Count + " groups");

        // Eve.Data: the static data, filled from the stand-in's update list
        EveData data = new EveData(DatabaseType.SQLite, "Data Source=" + args[1]);
        data.UpdateURL = "http://" + args[0] + "/stubs/updates/updatelist.xml";
        // Logs each failed update query with the exception message; the handler returns true.
        data.OnUpdateException += (query, e) => { Console.WriteLine("Update failed: " + query + " " + e.Message); return true; };
        // Runs before every read below, so the version, regions and systems come from the updated
        // file.
        data.AutomaticUpdate();
        Console.WriteLine("Data version " + data.Version.VersionNumber + ": " + data.Version.Notes);
        Console.WriteLine("Regions: " + string.Join(", ", data.Regions.ConvertAll(r => r.Name)));
        List<Eve.Data.SolarSystem> systems = data.SolarSystems;
        Console.WriteLine("Solar systems: " + string.Join(", ", systems.ConvertAll(s => s.Name + " (" + s.Region.Name + ")")));

        // Eve.Utility: a route, and market orders saved into the same SQLite file
        Eve.Data.SolarSystem from = systems[0], to = systems[systems.Count - 1];
        // Routes from the first to the last listed system; with no systems, systems[0] on the line
        // above has already thrown.
        List<Eve.Data.SolarSystem> route = Autopilot.GetShortestPath(data, from, to);
        Console.WriteLine("Route " + from.Name + " to " + to.Name + ": " + string.Join(" > ", route.ConvertAll(s => s.Name)));

        OrderList orders = new OrderList();
        orders.LoadFile(args[2]);
        // A separate SQLiteConnection to the same file given to EveData, used only for the market
        // orders.
        using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + args[1]))
        {
            conn.Open();
            SQLiteDataAdapter adapter = new SQLiteDataAdapter("SELECT * FROM marketOrders", conn);
            // The builder registers with the adapter and supplies the insert, update and delete
            // commands it needs to write changed rows; the builder object itself is not kept.
            new SQLiteCommandBuilder(adapter);
            orders.Save(adapter);
            // Compares the number of orders read from the export with the row count now in
            // marketOrders.
            Console.WriteLine("Orders loaded: " + orders.Count + ", in the table: " + new SQLiteCommand("SELECT COUNT(*) FROM marketOrders", conn).ExecuteScalar());
        }
    }

    /// <summary>
    /// Treats a cached answer as success as well; any other code is printed with its number and
    /// message and gives false.
    /// </summary>
    static bool Check(EveAPI.Error error)
    {
        if (error.Code == EveAPI.ErrorCode.Success || error.Code == EveAPI.ErrorCode.ResultCached)
            return true;
        Console.WriteLine("Error " + (int)error.Code + ": " + error.Message);
        return false;
    }
}
