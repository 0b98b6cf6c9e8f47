/*
 * A serializable group-and-step key for a tutorial step; Clean sets Step to -1, so a fresh
 * instance with Step 0 is not clean.
 */
using System;
using UnityEngine;
using Common.Base;

[Serializable]
public class GuideStepInfo
{
    public int Step = 0;
    public GuideGroupEnum Group = GuideGroupEnum.None;

    private int mStep = -1;//游戏逻辑中发生的步数

    public void Clean()
    {
        Group = GuideGroupEnum.None;
        Step = -1;
    }
    public bool ifClean()
    {
        return Group == GuideGroupEnum.None && Step == -1;
    }
}
