/*
 * Checks how tables are read. The first test changes the current directory to a temporary folder
 * holding its own Work.json, then loads a fresh copy of Game and Stubs in a collectible load
 * context, so that the table singletons parse that data with statics of their own. Its types
 * differ from the test's compiled references, so it reaches them only by reflection. The second
 * test calls the JsonManager cell parsers directly on the shared copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

/// <summary>
/// The tables' reading rules. Table rules run on data the test writes, in a fresh copy of the game
/// (its own load context, so its statics and data folder are its own).
/// </summary>
public class TableTests
{
    /// <summary>
    /// Only Game and Stubs are loaded into this context, from the test's base directory. Every
    /// other name returns null and resolves as usual. The true argument makes the context
    /// collectible, so Unload can release it.
    /// </summary>
    class Fresh : AssemblyLoadContext
    {
        public Fresh() : base(true) { }
        protected override Assembly Load(AssemblyName name) =>
            name.Name == "Game" || name.Name == "Stubs" ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
    }

    [Fact]
    public void ATableSkipsHeadersKeepsTheFirstOfARepeatedKeyAndAMissingFileLeavesItEmpty()
    {
        // A unique folder, so that runs do not share table files.
        string dir = Path.Combine(Path.GetTempPath(), "game-tables-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dir, "Assets", "Resources"));
        Directory.CreateDirectory(Path.Combine(dir, "策划数据表", "ExcelToJsonTool"));
        // The first two rows hold names and types and are skipped. The second 1001 row is ignored.
        // An empty WorkMake reads as 0. WorkTermOther "1:1000;100:10023,5" maps key 100 to the
        // list 10023, 5.
        File.WriteAllText(Path.Combine(dir, "策划数据表", "ExcelToJsonTool", "Work.json"), @"{ ""Work"": [
            { ""Index"": ""Index"", ""WorkName"": ""WorkName"", ""WorkMake"": ""WorkMake"" },
            { ""Index"": ""int"", ""WorkName"": ""string"", ""WorkMake"": ""int"" },
            { ""Index"": ""1001"", ""WorkName"": ""学徒"", ""WorkMake"": ""3000"", ""WorkTermOther"": ""1:1000;100:10023,5"" },
            { ""Index"": ""1001"", ""WorkName"": ""重复"", ""WorkMake"": ""1"" },
            { ""Index"": ""1002"", ""WorkName"": ""掌柜"", ""WorkMake"": """" } ] }");
        // The current directory is process-wide, so it is restored in finally even when an
        // assertion fails.
        string before = Directory.GetCurrentDirectory();
        var context = new Fresh();
        try
        {
            Directory.SetCurrentDirectory(dir);
            // Loading by name through the context goes through Fresh.Load, which gives the fresh
            // copy.
            Assembly game = context.LoadFromAssemblyName(new AssemblyName("Game"));
            object Table(string name) => game.GetType(name).GetProperty("Instance").GetValue(null);
            object Row(object table, int key) => table.GetType().GetProperty("Item").GetValue(table, new object[] { key });
            object Field(object row, string name) => row.GetType().GetField(name).GetValue(row);

            object work = Table("Work");
            Assert.Equal("学徒", Field(Row(work, 1001), "WorkName"));
            Assert.Equal(3000, Field(Row(work, 1001), "WorkMake"));
            Assert.Equal(new List<int> { 10023, 5 }, ((Dictionary<int, List<int>>)Field(Row(work, 1001), "WorkTermOther"))[100]);
            Assert.Equal(0, Field(Row(work, 1002), "WorkMake"));
            Assert.Null(Row(work, 1003));
            // No House.json was written, so the House table is empty and every lookup returns
            // null.
            Assert.Null(Row(Table("House"), 14001));
        }
        finally
        {
            Directory.SetCurrentDirectory(before);
            // Unloads the context before deleting the folder it read from.
            context.Unload();
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void EachCompoundCellFormParses()
    {
        JsonManager m = JsonManager.Instance;
        // Commas separate list items, colons separate key from value, and semicolons separate
        // pairs. A value after a colon can itself be a comma list.
        Assert.Equal(new[] { 1, 2, 3 }, JsonManagerExtra.Get_int_array(m, "1,2,3"));
        Assert.Equal(new[] { "a", "b" }, JsonManagerExtra.Get_string_array(m, "a,b"));
        Assert.Equal(new[] { "a", "b" }, m.Get_string_array("a,b"));
        Assert.Equal(1.5f, JsonManagerExtra.Get_float(m, "1.5"));
        Assert.Equal(new Dictionary<int, int> { { 1, 10 }, { 2, 20 } }, JsonManagerExtra.Get_Dictionary_int_int(m, "1:10;2:20"));
        Assert.Equal(new Dictionary<int, int> { { 1, 10 } }, m.Get_Dictionary_int_int("1:10"));
        Assert.Equal(new Dictionary<string, int> { { "a", 1 } }, JsonManagerExtra.Get_Dictionary_string_int(m, "a:1"));
        Assert.Equal(new Dictionary<string, string> { { "a", "x" } }, m.Get_Dictionary_string_string("a:x"));
        Assert.Equal(new List<int> { 1, 2 }, JsonManagerExtra.Get_Dictionary_string_List_int(m, "a:1,2;b:3")["a"]);
        Assert.Equal(new List<int> { 3 }, JsonManagerExtra.Get_Dictionary_int_List_int(m, "7:1,2;8:3")[8]);
        List<CostItemInfo> costs = JsonManagerExtra.Get_List_CostItemInfo(m, "10001:5;10002:1");
        Assert.Equal(new[] { 10001, 10002 }, costs.Select(c => c.costID));
        Assert.Equal(new[] { 5, 1 }, costs.Select(c => c.costCount));

        // An empty cell gives 0 or an empty collection, and an unknown table name gives null.
        Assert.Equal(0, m.Get_int(""));
        Assert.Empty(JsonManagerExtra.Get_int_array(m, ""));
        Assert.Empty(JsonManagerExtra.Get_Dictionary_int_List_int(m, ""));
        Assert.Null(m.ReadJson("NoSuchTable"));
    }
}
