/*
 * Shows a small popup describing one resource type with its hourly production and storage limit,
 * and removes itself when a mouse release happens while it is not the selected UI object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ResouceInfomationPopup : MonoBehaviour {
   public Text TextPromt;
   public Text TextSourceProduceValue;
   public Text TextSaveValue;
void Start () {
	
	}
    void Update()
    {
         if (Input.GetMouseButtonUp(0))
        {
            // The popup survives only if the event system's selected object is this popup itself;
            // any other selection, or none, destroys it.
            if(EventSystem.current!=null&&EventSystem.current.currentSelectedGameObject!=null&&EventSystem.current.currentSelectedGameObject.gameObject!=null
                &&EventSystem.current.currentSelectedGameObject.gameObject==this.gameObject)
            { }
            else
            {
                Destroy(this.gameObject);
            }
              
        }
   }

    /// <summary>
    /// Fills the three labels for resource type p; both numbers are formatted with no decimals, and
    /// the limit call casts p to SourceType.
    /// </summary>
    internal void InitPlayerSourceType(int p)
    {
        TextPromt.text = "这是"+p + "类型的说明,策划没给来源，我乱写的";
        TextSourceProduceValue.text = string.Format("{0:0}", PlayerManager.GetInstance().GetSourceProducePerHour(p));
        TextSaveValue.text = string.Format("{0:0}", PlayerManager.GetInstance().GetMoneyMax((SourceType)p));
    }
}
