using UnityEngine;

/// <summary>
/// The expedition page of the activity screen.
/// </summary>
public class ExpeditionView : MonoBehaviour
{
    /// <summary>
    /// The squad screen's start for an expedition fight. The protocol holds no expedition fight
    /// request (the activity screen sends none for this mode either), so nothing is sent.
    /// </summary>
    public static void ExpdtitionAttack()
    {
    }

    public void OnDispse()
    {
        gameObject.SetActive(false);
    }
}
