/*
 * Base for a panel that instantiates a prefab under UIPrefabs on first Show, and on Hide either
 * destroys or deactivates it according to IsCloseDel. Subclass hooks run in a fixed order.
 * OnRegisterPanelEvent runs once per fresh instance. OnReady and then OnShow run on every Show.
 * OnHide runs before the panel is removed, and OnDelteUI runs just before it is destroyed.
 */
using UnityEngine;

namespace galbeno.ui
{
	public  abstract class UIBase
	{

	    public bool IsCloseDel = true;
		protected GameObject NowUIPanel;

        public Callback OnReady;
	    public Callback OnHideCallback;

        protected abstract string getResName();

        public abstract string getPanelName();

		protected virtual void OnRegisterPanelEvent ()
		{
			
		}

		public bool Show ()
		{
			if (NowUIPanel != null) {
				NowUIPanel.SetActive (true);
			} else {
				string ResName = getResName ();
				// For example, getResName returning "Shop" loads "UIPrefabs/Shop".
				NowUIPanel = (GameObject)Object.Instantiate (Resources.Load ("UIPrefabs/" + ResName), Vector3.zero, Quaternion.identity);
				NowUIPanel.transform.localScale = Vector3.one;
				NowUIPanel.transform.localEulerAngles = Vector3.zero;
				// Runs only on a fresh instance, so a reused panel doesn't register its events
				// twice.
				OnRegisterPanelEvent ();

			}
	        if (OnReady != null)
	        {
	            OnReady();
	        }
			OnShow ();
			return true;
		}

		protected abstract void OnDelteUI ();

		protected abstract void OnShow ();

		public bool Hide ()
		{
            // Runs while the panel still exists, before it is destroyed or deactivated.
            OnHide();
			// With IsCloseDel false the panel is deactivated and reused by the next Show.
			if (IsCloseDel && NowUIPanel != null)
            {
                DelPanel();
            }
            else if (NowUIPanel != null)
            {
                NowUIPanel.SetActive(false);
            }
            if (OnHideCallback != null)
		    {
		        OnHideCallback();
		    }

			// Runs after the panel is released, so a destroyed panel's assets can be freed.
			Resources.UnloadUnusedAssets();
			return true;
		}

        public bool visible
        {
            // Reports activeSelf, so a panel under an inactive parent still reads as visible.
            get { return NowUIPanel != null && NowUIPanel.activeSelf; }
            // Toggles the object directly, without the OnShow or OnHide hooks.
            set { if (NowUIPanel != null) NowUIPanel.SetActive(value); }
        }

        bool DelPanel()
        {
            // Called before Destroy so the subclass can still reach the panel. Clearing the field
            // makes the next Show instantiate a fresh one.
            OnDelteUI();
            Object.Destroy(NowUIPanel);
            NowUIPanel = null;
            return true;

        }

	    protected virtual void OnHide()
	    {
	        
	    }
        protected void onClose()
        {
           
            Hide();
        }

	}
}
