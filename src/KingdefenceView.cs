using UnityEngine;

/// <summary>
/// The kingdom defence page of the activity screen.
/// </summary>
public class KingdefenceView : MonoBehaviour
{
    public void OnDispose()
    {
        gameObject.SetActive(false);
    }
}
