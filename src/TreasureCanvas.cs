/*
 * Switches a treasure screen between its list view and its upgrade view in response to two
 * Messenger events, which Start subscribes and OnDestroy unsubscribes. Opening the panel opens the
 * first entry of SonPanels with no argument.
 */
using UnityEngine;
using Common.Base;

public class TreasureCanvas : UIPanel {

    public UITreasureList mTreasureListPanel;
    public TreasureUpgradePanel mTreasureUpgradePanel;

    public UIPanel[] SonPanels;

    protected override void OnOpenPanel()
    {
        SonPanels[0].OpenPanel(null);
    }
	// Use this for initialization
	void Start () {
        Messenger.AddListener("OPEN_TREASURELIST_PANEL", OpenTreasureListPanel);
        Messenger.AddListener<TreasureData>("OPEN_TREASUREUP_PANEL", OpenTreasureUpgradePanel);
	}

    void OpenTreasureListPanel()
    {
        mTreasureListPanel.gameObject.SetActive(true);
        mTreasureUpgradePanel.gameObject.SetActive(false);
    }

    void OpenTreasureUpgradePanel(TreasureData data)
    {
        mTreasureUpgradePanel.gameObject.SetActive(true);
        mTreasureListPanel.gameObject.SetActive(false);
        // The upgrade view is made active before it receives the chosen treasure's data.
        mTreasureUpgradePanel.InitInfo(data);
    }
	
	// Update is called once per frame
    void Update()
    {
        
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("OPEN_TREASURELIST_PANEL", OpenTreasureListPanel);
        Messenger.RemoveListener<TreasureData>("OPEN_TREASUREUP_PANEL", OpenTreasureUpgradePanel);
    }
}
