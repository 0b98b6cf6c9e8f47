// Stand-in for the game servers' data: the client's own tables (read with the client's TableInfo from src/Resources),
// so that a cost or a time the server asks is the one the client shows. GameConfig's settings are the client's
// GlobalConfig.
using System;
using System.Collections.Generic;

public static class GameData
{
    private static Dictionary<string, TableInfo> mTables = new Dictionary<string, TableInfo>();

    /// <summary>The server's own copy of a client table, loaded on first use.</summary>
    public static TableInfo Table(string name)
    {
        lock (mTables)
        {
            TableInfo table;
            if (!mTables.TryGetValue(name, out table))
            {
                table = Common.Base.Singleton<TableDataManager>.GetInstance().GetTableByName(name);
                mTables[name] = table;
            }
            return table;
        }
    }

    /// <summary>A shareconfig row's number, as the client reads its settings.</summary>
    public static long Config(int id)
    {
        return long.Parse(Table("shareconfig").GetString(id, "value"));
    }

    /// <summary>
    /// Diamonds that stand for count of a resource or of seconds, by the diamond table's ranges as the client prices
    /// them: (count - min) / trans + value, rounded up. column is gold, wood, stone, crystal or time.
    /// </summary>
    public static int Diamonds(string column, long count)
    {
        if (count <= 0)
            return 0;
        TableInfo table = Table("diamond");
        List<int> ids = table.GetIDList();
        int row = ids[0];
        foreach (int id in ids)
        {
            if (count >= table.GetInt(id, column + "min") && count <= table.GetInt(id, column + "max"))
            {
                row = id;
                break;
            }
        }
        float need = (count - table.GetInt(row, column + "min")) / table.GetFloat(row, "trans" + column) + table.GetFloat(row, column + "value");
        return Math.Max(0, (int)Math.Ceiling(need));
    }

    /// <summary>The diamond table's column for a money kind (SourceType order: diamond, gold, wood, stone, crystal).</summary>
    public static string DiamondColumn(int moneyType)
    {
        string[] columns = { null, "gold", "wood", "stone", "crystal" };
        return moneyType > 0 && moneyType < columns.Length ? columns[moneyType] : null;
    }
}
