/*
 * Holds the label BigMap fills when a locked resource point is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossPointTipWhenLock : MonoBehaviour
{
    public Text Content;

    public void Init(string str)
    {
        Content.text = str;
    }
}
