/*
 * Holds one row of the new-target table together with progress fields. SevenDaysManager creates
 * one per table id and later overwrites type, curr_step and total_step from server messages.
 */
using UnityEngine;
using Common.Base;
public class NewtargetData
{
    public int id;
    public int days;
    public string taskawardinformation;
    public int[] resourceid;
    public int[] resourcenum;
    public int[] itemid;
    public int[] itemnum;
    public int[] treasureid;
    public int[] treasurenum;
    public int[] heroid;
    public int[] heronum;
    public int[] triggerid;
    public int[] triggernum;

    /// <summary>
    /// SevenDaysManager counts the entries whose type is 2.
    /// </summary>
    public int type;
    public int curr_step;
    public int total_step;
    public NewtargetData()
    {

    }

    public void Init(int dataid)
    {
        // All values come from the row whose id is dataid; curr_step and total_step are not read
        // here.
        TableInfo info = TableDataManager.GetInstance().newtargetTable;
        id = dataid;
        days = info.GetInt(id, "days");
        taskawardinformation =info.GetString(id,"taskawardinformation") ;

        resourceid = info.GetIntArray(id, "resourceid");
        resourcenum = info.GetIntArray(id, "resourcenum");
        itemid = info.GetIntArray(id, "itemid");
        itemnum = info.GetIntArray(id, "itemnum");
        treasureid = info.GetIntArray(id, "treasureid");
        treasurenum = info.GetIntArray(id, "treasurenum");
        heroid = info.GetIntArray(id, "heroid");
        heronum = info.GetIntArray(id, "heronum");
        triggerid = info.GetIntArray(id, "triggerid");
        triggernum = info.GetIntArray(id, "triggernum");
        // Type starts at 0 until server state is applied.
        type = 0;



    }
}
