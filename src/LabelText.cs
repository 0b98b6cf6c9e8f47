/*
 * A UI Text that fills itself from a localized interface string picked by numeric id, turning
 * escaped \n sequences into real line breaks.
 */
using Common.Tools;
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using System;

[SerializeField]
public class LabelText : Text
{
    [SerializeField] [HideInInspector] private int mTipId = 10002;
    public int TipId
    {
        get { return mTipId; }
        set
        {
            mTipId = value;
            // If the id has no string, the previous text is kept.
            if (Lang.HasStringId(mTipId))
            {
                text = Lang.GetInterfaceString(mTipId).Replace("\\n", "\n");
            }
        }
    }
    protected override void Awake()
    {
        base.Awake();
        string str = Lang.GetInterfaceString(mTipId);
        if (str != null)
        {
            str = str.Replace("\\n", "\n");
        }
        else if (MonoSceneSingleton<SceneConfig>.GetInstance() == null || MonoSceneSingleton<SceneConfig>.GetInstance().type == SceneType.INIT)
        {
            // Fallback to the helpremarks column of the raw text table. It is tried only when
            // there is no scene config or the scene type is INIT.
            str = TableDataManager.GetInstance().rawTextTable.GetString(mTipId, "helpremarks");
            if (str != null)
            {
                str = str.Replace("\\n", "\n");
            }
        }
        // Ends up null when the interface lookup misses and the fallback is skipped or also
        // misses.
        text = str;
    }
}
