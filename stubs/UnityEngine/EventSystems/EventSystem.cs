// Stand-in for the Unity engine (UnityEngine.EventSystems): the event system of a scene, and the host's entry points for a
// player's tap (Click) and typing (Type). Delivery follows Unity's input module: the press goes to the nearest object (the
// tapped one or a parent) with a pointer-down handler, or else with a click handler; the release goes to that same object;
// the click follows when the nearest click handler is that object. Only active and enabled components receive anything.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static List<EventSystem> mSystems = new List<EventSystem>();
        // The object under the pointer in the frame of a tap; null between taps.
        private static GameObject mPointerTarget;

        private GameObject mCurrentSelected;

        /// <summary>The first enabled event system, as Unity keeps one per scene.</summary>
        public static EventSystem current
        {
            get { return mSystems.Count > 0 ? mSystems[0] : null; }
        }

        public GameObject currentSelectedGameObject
        {
            get { return mCurrentSelected; }
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            mCurrentSelected = selected;
        }

        /// <summary>
        /// Lists the UI objects under the pointer. Without a screen, only the object tapped in this frame lies under
        /// the pointer, so this is empty between taps and for a tap on a scene object.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            if (mPointerTarget != null && mPointerTarget.activeInHierarchy && IsUIObject(mPointerTarget))
            {
                RaycastResult result = new RaycastResult();
                result.gameObject = mPointerTarget;
                raycastResults.Add(result);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            mSystems.Add(this);
        }

        protected override void OnDisable()
        {
            mSystems.Remove(this);
            base.OnDisable();
        }

        /// <summary>
        /// What a player's swipe across the object does: pointer down where it shows, the drag in steps (the pointer's
        /// and Input.mousePosition's place moving by dx, dy in all, and step run between), then pointer up there.
        /// </summary>
        public static void Swipe(GameObject target, float dx, float dy, int steps, Action step)
        {
            if (target == null || !target.activeInHierarchy)
            {
                return;
            }
            Vector2 position = RectTransformUtility.WorldToScreenPoint(EventCamera(target), target.transform.position);
            PointerEventData data = new PointerEventData(current);
            data.position = position;
            Input.sMousePosition = position;
            GameObject pressed = ExecuteHierarchy<IPointerDownHandler>(target, h => h.OnPointerDown(data));
            ExecuteHierarchy<IBeginDragHandler>(target, h => h.OnBeginDrag(data));
            for (int i = 0; i < steps; i++)
            {
                data.position += new Vector2(dx / steps, dy / steps);
                Input.sMousePosition = data.position;
                ExecuteHierarchy<IDragHandler>(target, h => h.OnDrag(data));
                step();
            }
            ExecuteHierarchy<IEndDragHandler>(target, h => h.OnEndDrag(data));
            if (pressed != null)
                Execute<IPointerUpHandler>(pressed, h => h.OnPointerUp(data));
        }

        /// <summary>
        /// What a player's tap on the object does: pointer down, up and click to its handlers (Button, Toggle and the
        /// game's own handlers among them); for the rest of the frame the object lies under the pointer and the left
        /// button is up there (Input). Nothing happens when the object is inactive or a raycast filter on it or a
        /// parent refuses the point.
        /// </summary>
        public static void Click(GameObject target)
        {
            if (target == null || !target.activeInHierarchy)
            {
                return;
            }
            Camera camera = EventCamera(target);
            Vector2 position = RectTransformUtility.WorldToScreenPoint(camera, target.transform.position);
            if (!PassesRaycastFilters(target, position, camera))
            {
                return;
            }
            EventSystem system = current;
            PointerEventData data = new PointerEventData(system);
            data.position = position;

            mPointerTarget = target;
            Input.sMousePosition = position;
            Input.sButtonUp = true;
            // A press on something that can't be selected clears the selection; a Selectable selects itself on
            // its pointer down.
            if (system != null && GetEventHandler<Selectable>(target) != system.currentSelectedGameObject)
            {
                system.SetSelectedGameObject(null);
            }
            GameObject pressed = ExecuteHierarchy<IPointerDownHandler>(target, h => h.OnPointerDown(data));
            if (pressed == null)
            {
                pressed = GetEventHandler<IPointerClickHandler>(target);
            }
            if (pressed == null)
            {
                return;
            }
            Execute<IPointerUpHandler>(pressed, h => h.OnPointerUp(data));
            if (GetEventHandler<IPointerClickHandler>(target) == pressed)
            {
                Execute<IPointerClickHandler>(pressed, h => h.OnPointerClick(data));
            }
        }

        /// <summary>The tap's frame is over: nothing lies under the pointer until the next tap.</summary>
        internal static void EndTap()
        {
            mPointerTarget = null;
        }

        /// <summary>
        /// What a player's typing into the input field on the object does: its text becomes the given text
        /// (onValueChanged fires when it changed), then editing ends (onEndEdit).
        /// </summary>
        public static void Type(GameObject target, string text)
        {
            if (target == null || !target.activeInHierarchy)
            {
                return;
            }
            InputField field = target.GetComponent<InputField>();
            if (field == null || !field.enabled || !field.interactable)
            {
                return;
            }
            if (current != null)
            {
                current.SetSelectedGameObject(target);
            }
            field.text = text;
            field.onEndEdit.Invoke(field.text);
        }

        // The camera a tap on the object goes through: its root canvas's camera (none for a screen-overlay canvas),
        // or the main camera for a scene object.
        private static Camera EventCamera(GameObject target)
        {
            Canvas rootCanvas = null;
            for (Transform tf = target.transform; tf != null; tf = tf.parent)
            {
                Canvas canvas = tf.GetComponent<Canvas>();
                if (canvas != null)
                {
                    rootCanvas = canvas;
                }
            }
            if (rootCanvas != null)
            {
                return rootCanvas.worldCamera;
            }
            return Camera.main;
        }

        private static bool IsUIObject(GameObject go)
        {
            return go.GetComponent<Graphic>() != null || go.GetComponentInParent<Canvas>() != null;
        }

        private static bool PassesRaycastFilters(GameObject target, Vector2 position, Camera camera)
        {
            for (Transform tf = target.transform; tf != null; tf = tf.parent)
            {
                foreach (Component component in tf.GetComponents<Component>())
                {
                    ICanvasRaycastFilter filter = component as ICanvasRaycastFilter;
                    if (filter != null && ShouldSendTo(component) && !filter.IsRaycastLocationValid(position, camera))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private static bool ShouldSendTo(Component component)
        {
            if (component == null)
            {
                return false;
            }
            Behaviour behaviour = component as Behaviour;
            return behaviour == null || (behaviour.enabled && behaviour.gameObject.activeInHierarchy);
        }

        // The object itself or its nearest parent that has an active component of type T.
        private static GameObject GetEventHandler<T>(GameObject go) where T : class
        {
            for (Transform tf = go.transform; tf != null; tf = tf.parent)
            {
                foreach (Component component in tf.GetComponents<Component>())
                {
                    if (component is T && ShouldSendTo(component))
                    {
                        return tf.gameObject;
                    }
                }
            }
            return null;
        }

        // Calls every active T component on the object.
        private static void Execute<T>(GameObject go, Action<T> call) where T : class
        {
            List<T> handlers = new List<T>();
            foreach (Component component in go.GetComponents<Component>())
            {
                if (component is T && ShouldSendTo(component))
                {
                    handlers.Add(component as T);
                }
            }
            foreach (T handler in handlers)
            {
                if (ShouldSendTo(handler as Component))
                {
                    // As Unity's event execution does, a handler's exception is logged and the event goes on.
                    try
                    {
                        call(handler);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }

        // Executes on the nearest object (the given one or a parent) that has a T handler; answers that object.
        private static GameObject ExecuteHierarchy<T>(GameObject go, Action<T> call) where T : class
        {
            GameObject handlerObject = GetEventHandler<T>(go);
            if (handlerObject != null)
            {
                Execute<T>(handlerObject, call);
            }
            return handlerObject;
        }
    }
}
