/*
 * Moves BtSetCanvas between two places: the spot this object held at Start, and one worked out
 * from the RectTransform heights. It also swaps which of the up and down buttons is visible.
 */
using UnityEngine;

public class BtSet : MonoBehaviour
{
    public GameObject BtSetCanvas;
    public GameObject BtUp;
    public GameObject BtDown;
    Vector3 firstVec;

    // Use this for initialization
    void Start()
    {
        firstVec = transform.localPosition;
    }
   
    public void OpenBtUp()
    {
        // Example: with its own height 200 and MainCanvas height 1080, y = 100 - 540 + 10 = -430.
        BtSetCanvas.transform.localPosition = new Vector3(0, GetComponent<RectTransform>().rect.height / 2 - GameObject.Find("MainCanvas").GetComponent<RectTransform>().rect.height / 2 + 10, 0);
        
        BtDown.SetActive(true);
        BtUp.SetActive(false);
    }
    public void OpenBtDown()
    {
        BtSetCanvas.transform.localPosition = firstVec;
        BtDown.SetActive(false);
        BtUp.SetActive(true);
    }
}
