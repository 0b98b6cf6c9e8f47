using Common.Base;

/// <summary>
/// One day of the sign-in calendar: its row of the sign table and the reward it gives.
/// </summary>
public class SignInData
{
    public int dataID;
    public string name;
    public string remark;
    /// <summary>Item reward; 0 for none.</summary>
    public int itemsid;
    public int itemsamount;
    /// <summary>Resource reward (a SourceType); -1 for none.</summary>
    public int resourceid;
    public int resourceamount;
    /// <summary>Hero reward; 0 for none.</summary>
    public int heroesid;

    public void InitById(int id)
    {
        dataID = id;
        TableInfo table = Singleton<TableDataManager>.GetInstance().signTable;
        name = table.GetString(id, "name");
        remark = table.GetString(id, "remark");
        itemsid = table.GetInt(id, "itemsid");
        itemsamount = table.GetInt(id, "itemsamount");
        resourceid = table.GetInt(id, "resourceid");
        resourceamount = table.GetInt(id, "resourceamount");
        heroesid = table.GetInt(id, "heroesid");
    }
}
