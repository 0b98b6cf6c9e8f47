namespace Common.Base
{
    /// <summary>
    /// The game's texts by id, in the language the tables are loaded in: the UI strings of the RawText
    /// table (column "helpremarks") and the interface strings of the jiemianwenzi table (column "tips").
    /// </summary>
    public static class Lang
    {
        /// <summary>
        /// A UI string; an id missing from RawText is logged and gives an empty text.
        /// </summary>
        public static string GetUIString(int id)
        {
            TableInfo table = Singleton<TableDataManager>.GetInstance().rawTextTable;
            if (!table.HasId(id))
            {
                GLogger.LogErrInfo("Lang", "no UI string " + id);
                return string.Empty;
            }
            return table.GetString(id, "helpremarks");
        }

        /// <summary>
        /// An interface string, or null when the id has none.
        /// </summary>
        public static string GetInterfaceString(int id)
        {
            TableInfo table = Singleton<TableDataManager>.GetInstance().jiemianwenziTable;
            if (!table.HasId(id))
            {
                return null;
            }
            return table.GetString(id, "tips");
        }

        /// <summary>
        /// Whether the id has an interface string.
        /// </summary>
        public static bool HasStringId(int id)
        {
            return Singleton<TableDataManager>.GetInstance().jiemianwenziTable.HasId(id);
        }

        /// <summary>
        /// The interface string of an id that HasStringId knows; an unknown id is logged and gives an
        /// empty text.
        /// </summary>
        public static string GetString(int id)
        {
            string text = GetInterfaceString(id);
            if (text == null)
            {
                GLogger.LogErrInfo("Lang", "no string " + id);
                return string.Empty;
            }
            return text;
        }
    }
}
