/*
 * Holds one guide line's tagged text and voice name, created empty or from an interface-text table
 * ID.
 */
using Common.Base;
using Common.Tools;
using UnityEngine;

/// <summary>
/// 引导台词数据
/// </summary>
public class GuideWordData
{
    public string Words;

    public string Voice = "-1";


    public GuideWordData()
	{
	}

	/// <summary>
	/// IDs missing from the jiemianwenzi table get a fixed tagged fallback line. vo defaults to
	/// "-1", meaning no voice.
	/// </summary>
	public GuideWordData(int id, string vo = "-1")
	{
	    TableInfo tableInfo = Singleton<TableDataManager>.GetInstance().jiemianwenziTable;
        if (tableInfo.GetIDList().Contains(id))
        {
            this.Words = Lang.GetInterfaceString(id);
        }
        else
        {
            this.Words = "[#img=herobig_tank_balisitan#isx=1.2#isy=1.2#ipx=-300#ipy=-100#wsx=-1#wsy=1.4#wpx=0#wpy=130]Beware` it's the <color=#2CC800>lightning tower</color>! 此句表里没有!";
        }
        this.Voice = vo;
    }
}
