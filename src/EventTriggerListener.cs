using UnityEngine;

/// <summary>
/// Marks a UI object that takes pointer events; the handlers themselves are set through
/// EventTriggerManager on its gameObject.
/// </summary>
public class EventTriggerListener : MonoBehaviour
{
}
