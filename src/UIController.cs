/*
 * Builds and caches one UI controller per resolved type name, creating each by reflection on first
 * request. The constructor registers a SHOW_DIALOG listener with Messenger.
 */
using System;
using System.Collections.Generic;
using Common.Base;
using UnityEngine;
using DG.Tweening;
using galbeno.ui.ctrl;


public class UIController {
    Dictionary<string, IUIController> allCtrls;

    public UIController() {
        allCtrls = new Dictionary<string, IUIController>();
       
        Messenger.AddListener<PanelName,DialogData>("SHOW_DIALOG", onShowDialog);
    }

    void onShowDialog(PanelName name,DialogData data)
    {
       
    }


    IUIController createUICtrl(string name) {
        // Names lacking the namespace get it prefixed, and every name gets the suffix: "Shop"
        // becomes "mitevex.ui.ctrl.ShopCtrl".
        if (name.IndexOf ("mitevex.") < 0) {
            name = "mitevex.ui.ctrl." + name;
        }
        name += "Ctrl";
        IUIController ctrl;
        // The cache is keyed by the full name, so later requests get the same instance.
        if (!allCtrls.TryGetValue (name, out ctrl)) {
            Type type = Type.GetType (name);
            // An unknown type is logged and nothing is cached, so each later request looks it up
            // again.
            if (type == null) {
                GLogger.Log ("dialog name not found:" + name);
                return null;
            }

            // A type that doesn't implement IUIController gives null, and that null is cached and
            // returned for later requests too.
            ctrl = Activator.CreateInstance (type) as IUIController;
            allCtrls [name] = ctrl;
        } 
        return ctrl;
    }
}
