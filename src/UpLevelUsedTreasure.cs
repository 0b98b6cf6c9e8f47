/*
 * Selectable treasure tile used to pick treasures to consume in a level-up. It shows the
 * treasure's icon and level. Each click toggles selection, adding or removing the treasure's
 * dataId in the TreasureInformation cache found by name in Start, and shows or hides the selection
 * mark.
 */
using UnityEngine;
using UnityEngine.UI;
public class UpLevelUsedTreasure : MonoBehaviour
{
        public Image ImageIcon;
        public Text TextLevel;
        public Image ImageSelectSingal;
        public Image ImageGrade;

        public TreasureData mTreasureData;
        private bool IsSelected = false;
        private TreasureInformation treasureInformation;//减少调用过多的find
        void Start()
        {
            treasureInformation = (GameObject.Find("TreasureInformation").GetComponent<TreasureInformation>());
        }
        public void InitTreasureData(TreasureData data)
        {
                mTreasureData = data;
                ImageIcon.sprite = Util.LoadResource<Sprite>("Textures/Treasure/" + mTreasureData.icon + ".png");
                TextLevel.text = ("Lv." + mTreasureData.level);
        }

        public void OnThisTreasureSelect()
        {
                if (IsSelected == false)
                {
                    // Selection is refused once the cache holds 10 entries, while deselecting is
                    // always allowed.
                    if (treasureInformation.GetCasheCount() < 10)
                    {
                        treasureInformation.AddACacheUpLevelUsedTreasure(mTreasureData.dataId);
                        IsSelected = !IsSelected;
                        ImageSelectSingal.gameObject.SetActive(IsSelected);
                    }
                }
                else
                {
                        treasureInformation.RemoveACacheUpLevelUsedTreasure(mTreasureData.dataId);
                        IsSelected = !IsSelected;
                        ImageSelectSingal.gameObject.SetActive(IsSelected);
                }
        }
}
