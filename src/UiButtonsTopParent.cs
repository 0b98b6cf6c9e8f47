/*
 * Selects one child tab each time the object is enabled, by default the first one.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButtonsTopParent : MonoBehaviour 
{
    private int mOpendIdx = 0;
    /// <summary>
    /// Picks the tab for the next enable only, e.g. 2 selects the third tab once and is then reset
    /// to 0.
    /// </summary>
    public int OpenIndex
    {
        set
        {
            mOpendIdx = value;
        }
    }
	// Use this for initialization
	void Start () 
    {
       
	}

    public void OnOpened()
    { 
    }

    void OnEnable()
    {
        UIButtonSignal[] but=GetComponentsInChildren<UIButtonSignal>();
        // The index must be less than the number of active UIButtonSignal children.
        but[mOpendIdx].OnSelectThisOne();
        mOpendIdx = 0;
    }
}
