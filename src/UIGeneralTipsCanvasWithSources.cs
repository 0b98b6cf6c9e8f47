using System.Collections.Generic;
using Common.Base;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The box that lists what the player lacks (resources, and items for the mixed form) and the
/// diamonds that make up for it. OnSubmit answers the handler and closes the box.
/// </summary>
public class UIGeneralTipsCanvasWithSources : MonoBehaviour
{
    /// <summary>One line per lacking resource or item.</summary>
    public Text TextShort;
    /// <summary>The diamonds that buy what is lacking.</summary>
    public Text TextDiamond;

    private Callback<bool> mHandler;

    /// <summary>The player lacks these resources: shows only the part missing.</summary>
    public void Init(Callback<bool> handler, int[] needSourceTypes, int[] needSourceNumbers)
    {
        mHandler = handler;
        List<string> lines = new List<string>();
        AddResourceLines(lines, needSourceTypes, needSourceNumbers, true);
        Show(lines, Singleton<DiamondManeger>.GetInstance().GetNeedDiamondMultipleSources(needSourceTypes, needSourceNumbers));
    }

    /// <summary>Shows the whole amounts of the resources, as a cost.</summary>
    public void InitResources(Callback<bool> handler, int[] needSourceTypes, int[] needSourceNumbers)
    {
        mHandler = handler;
        List<string> lines = new List<string>();
        AddResourceLines(lines, needSourceTypes, needSourceNumbers, false);
        Show(lines, Singleton<DiamondManeger>.GetInstance().GetNeedDiamondMultipleSources(needSourceTypes, needSourceNumbers));
    }

    /// <summary>The player lacks resources and items.</summary>
    public void Init(Callback<bool> handler, params ShortInfo[] shortInfos)
    {
        mHandler = handler;
        List<string> lines = new List<string>();
        int diamond = 0;
        for (int i = 0; i < shortInfos.Length; i++)
        {
            ShortInfo info = shortInfos[i];
            if (info.shortType == ShortType.resource)
            {
                AddResourceLines(lines, info.needTypes, info.needNumbers, true);
                diamond += Singleton<DiamondManeger>.GetInstance().GetNeedDiamondMultipleSources(info.needTypes, info.needNumbers);
            }
            else
            {
                for (int j = 0; j < info.needTypes.Length; j++)
                {
                    int lack = info.needNumbers[j] - Singleton<ItemManager>.GetInstance().GetSpecialItem(info.needTypes[j]).GetItemCount();
                    if (lack > 0)
                    {
                        lines.Add(Singleton<ItemManager>.GetInstance().GetSpecialItem(info.needTypes[j]).name + " x" + lack);
                    }
                }
            }
        }
        Show(lines, diamond);
    }

    private static void AddResourceLines(List<string> lines, int[] types, int[] numbers, bool onlyLack)
    {
        TableInfo resource = Singleton<TableDataManager>.GetInstance().resource;
        for (int i = 0; i < types.Length; i++)
        {
            int num = numbers[i];
            if (onlyLack)
            {
                num -= Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)types[i]);
            }
            if (num > 0)
            {
                lines.Add(resource.GetString(types[i], "name") + " x" + num);
            }
        }
    }

    private void Show(List<string> lines, int diamond)
    {
        TextShort.text = string.Join("\n", lines.ToArray());
        TextDiamond.text = diamond.ToString();
    }

    public void OnSubmit(bool ok)
    {
        if (mHandler != null)
        {
            mHandler(ok);
        }
        Destroy(gameObject);
    }
}
