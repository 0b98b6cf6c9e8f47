using UnityEngine;

/// <summary>
/// The commander page's part that shows how a commander is got.
/// </summary>
public class GetCaptainPanel : MonoBehaviour
{
}
