// Stand-in for the Unity engine: the UI components and UnityEvent that the game's scripts and its start use.
using System;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic { }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        /// <summary>
        /// Listeners added at run time are serialized here, so clones keep them; Unity clones only
        /// persistent listeners.
        /// </summary>
        [SerializeField] UnityAction[] calls = new UnityAction[0];

        public void AddListener(UnityAction call) => calls = calls.Append(call).ToArray();

        public void Invoke()
        {
            foreach (UnityAction call in calls)
                call();
        }
    }
}
