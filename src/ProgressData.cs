/*
 * Holds one row of the progress table and derives its state from overall completion.
 */
using UnityEngine;
using Common.Base;

public class ProgressData
{
    public int id;
    public string completeinformation;
    private int mtype;
    public int parameter;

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

    public int Type
    {
        // Returns 3 once it has been set to 3. Otherwise it returns 2 when the completion
        // percentage reaches parameter/100, and 1 if not. With parameter 5000 the threshold is 50,
        // so completion 60 gives 2. The getter ignores other stored values.
        get 
        {
            if (mtype == 3)
            {
                return mtype;
            }

            if (SevenDaysManager.GetInstance().GetComoletionNum() >= parameter/100)
            {
                return 2;
            }
                

            return 1;
        }
        set { mtype = value; }
    }

    public ProgressData()
    {
        
    }

    public void Init(int dataid)
    {
        TableInfo info = TableDataManager.GetInstance().newprogressTable;
        id = dataid;
        // The same completeinformation column is read twice, as an int threshold and as display
        // text.
        parameter = info.GetInt(id, "completeinformation");
        completeinformation = info.GetString(id, "completeinformation");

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
    }
}
