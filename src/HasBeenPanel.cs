using UnityEngine;

public class HasBeenPanel : MonoBehaviour
{
    /// <summary>
    /// Closes the HasBeenPanel.
    /// </summary>
    public void OnClose()
    {
        // Deactivating hides the panel and its children; SetActive(true) restores it.
        gameObject.SetActive(false);
    }
}
