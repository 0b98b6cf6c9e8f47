/*
 * Groups a fixed array of chat rows and sizes itself to their combined height. It also offers
 * helpers to read and set its local y position and to read a test marker's world position.
 * SetGroupHeight uses the rows' heights at the moment it is called, so it reflects any later
 * change only when it runs again.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Base;
using Common.Tools;
using Common.Utils;
using ProtoBuf;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WordChatGroup : MonoBehaviour
{
    public ChatWorldListItem[] ListItems;
    public Transform TestPos;
    public void SetGroupHeight()
    {
        float height = 0;
        for (int i = 0; i < this.ListItems.Length; i++)
        {
            height = height + this.ListItems[i].GetItemHeight();
        }
        GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
    }
    public float GetGroupHeight()
    {
        return GetComponent<RectTransform>().rect.height;
    }
    public float GetGroupYPos()
    {
        return this.transform.localPosition.y;
    }
    public void SetYPos(float yPos)
    {
        var vc= this.transform.localPosition;
        vc.y = yPos;
        this.transform.localPosition = vc;
    }

    public Vector3 GetTestPos()
    {
        return TestPos.position;
    }

    public void InitGroupDatas(int fromIndex,int endIndex)
    {
        List<WordChatData> worldChatsDatas = Singleton<WorldChatsManager>.GetInstance().GetChatDatas();

        // The requested range is clamped to the chat list: with 5 messages, fromIndex -2 and
        // endIndex 9 become 0 and 4, and an empty list gives an end of -1.
        int fromIndexT = 0;
        int endIndexT = 0;
        if (fromIndex < 0)
        {
            fromIndexT = 0;
        }
        else
        {
            fromIndexT = fromIndex;
        }
        if (endIndex >= worldChatsDatas.Count)
        {
            endIndexT = worldChatsDatas.Count - 1;
        }
        else
        {
            endIndexT = endIndex;
        }

        for (int i = 0; i < 7; i++)
        {
            if (i<=endIndexT-fromIndexT+1)
            {
            }
        }
    }

}
