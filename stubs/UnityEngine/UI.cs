// Stand-in for the engine's UI, events and event system: texts, images, buttons and triggers hold
// their values; nothing is drawn. A listener that a scene sets names its target, method and
// argument, so that a copy made by Instantiate calls its own copies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        List<(Object target, string method, object argument)> persistent = new List<(Object, string, object)>();

        internal void AddPersistentListener(Object target, string method, object argument = null) =>
            persistent.Add((target, method, argument));

        protected void InvokePersistent()
        {
            foreach ((Object target, string method, object argument) in persistent.ToArray())
            {
                if (target != null)
                {
                    Engine.Call(target, method, argument);
                }
            }
        }

        // A listener's exception is logged and the others still run, as in the engine.
        protected static void Guard(Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                Engine.LogException(e);
            }
        }

        internal UnityEventBase Copy(Func<object, object> remap)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            copy.persistent = persistent.Select(p => ((Object)remap(p.target), p.method, remap(p.argument))).ToList();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        /// <summary>
        /// Unlike Unity's UnityEvent, this one has no AddListener, so Invoke runs only the
        /// listeners that a scene set.
        /// </summary>
        public void Invoke() => InvokePersistent();
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0)
        {
            InvokePersistent();
            calls.ToList().ForEach(c => Guard(() => c(arg0)));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(0.2f, 0.2f, 0.2f);
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public Color color = Color.white;
        public bool raycastTarget = true;
        public Type type;

        /// <summary>
        /// Unity's Image.Type also has Sliced and Tiled between Simple and Filled, so Filled is 3
        /// there but 1 in this stub.
        /// </summary>
        public enum Type
        {
            Simple,
            Filled
        }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : Events.UnityEvent
        {
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType
    {
        PointerDown = 2,
        PointerUp = 3
    }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }

    public class EventTrigger : MonoBehaviour
    {
        public List<Entry> triggers = new List<Entry>();

        public class TriggerEvent : Events.UnityEvent<BaseEventData>
        {
        }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }
    }
}
