using System;
using System.Collections.Generic;
using Common.Base;
using NetProto;

/// <summary>
/// The monthly sign-in: how many days are signed this month, whether today is signed, and the
/// day the state was loaded.
/// </summary>
public class SignInManager : Singleton<SignInManager>
{
    public int SignDays;
    /// <summary>0 while today is not signed, 1 once it is.</summary>
    public int TodayFlag;
    /// <summary>Server date of the last load.</summary>
    public DateTime Date;

    public void InitDatasFromServer(msg_g2c_sign_load msg)
    {
        SignDays = (int)msg.sign_day;
        TodayFlag = (int)msg.today_flag;
        Date = Util.GetDateTimeFromServerTimeStamps((long)Singleton<ServerTimer>.GetInstance().GetServerTime());
    }

    /// <summary>The days of the loaded month: the sign table rows whose month column is that month.</summary>
    public List<SignInData> GetCurMonthsSignInList()
    {
        List<SignInData> list = new List<SignInData>();
        TableInfo table = Singleton<TableDataManager>.GetInstance().signTable;
        List<int> ids = table.GetIDList();
        for (int i = 0; i < ids.Count; i++)
        {
            if (table.GetInt(ids[i], "month") == Date.Month)
            {
                SignInData data = new SignInData();
                data.InitById(ids[i]);
                list.Add(data);
            }
        }
        return list;
    }
}
