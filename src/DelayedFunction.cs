/*
 * Delegate signatures for deferred calls and for GameObject callbacks that carry a float, key,
 * object, 2D vector or UI event data.
 */
using UnityEngine;

/// <summary>
/// Arguments arrive as a params array of any length, including none, and the handler casts each
/// element.
/// </summary>
public delegate void DelayedFunction(params object[] parameters);

public delegate void FloatDelegate(GameObject go, float delta);
public delegate void KeyCodeDelegate(GameObject go, KeyCode key);
public delegate void ObjectDelegate(GameObject go, GameObject obj);
public delegate void VectorDelegate(GameObject go, Vector2 delta);
public delegate void VoidDelegate(GameObject go);
public delegate void VoidPointerDataDelegate(GameObject go, UnityEngine.EventSystems.PointerEventData eventData);
public delegate void VoidSelectDataDelegate(GameObject go, UnityEngine.EventSystems.BaseEventData eventData);
