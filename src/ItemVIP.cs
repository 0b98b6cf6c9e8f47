/*
 * Row view that stores a VIPData and shows its level number when Init is called.
 */
using UnityEngine;
using UnityEngine.UI;
public class ItemVIP : MonoBehaviour
{
        public Text Level;
        public VIPData mVIPData;

        public void Init(VIPData data)
        {
                mVIPData = data;
                Level.text = mVIPData.level.ToString();
        }
}
