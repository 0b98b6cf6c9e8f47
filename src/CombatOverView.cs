using UnityEngine;

/// <summary>
/// The battle report page of the activity screen.
/// </summary>
public class CombatOverView : MonoBehaviour
{
}
