using UnityEngine;

/// <summary>
/// The blacksmith's front page of the smithy screen.
/// </summary>
public class BlacksmithPanel : MonoBehaviour
{
}
