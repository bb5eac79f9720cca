// Stand-in for the Unity engine: an Animator whose clips are started by triggers (the clip of "" plays
// when it is enabled) and run animation events and curves on the components of its object.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        class Key
        {
            public string trigger, function, member;
            public float time;
            public AnimationCurve curve;
            public Type component;
        }

        [SerializeField] List<Key> keys = new List<Key>();
        Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        Dictionary<string, float> playing = new Dictionary<string, float>();
        bool wasActive;

        public void AddEvent(string trigger, float time, string function) => keys.Add(new Key { trigger = trigger, time = time, function = function });
        public void AddCurve(string trigger, Type component, string member, AnimationCurve curve) => keys.Add(new Key { trigger = trigger, component = component, member = member, curve = curve });

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.GetValueOrDefault(name);

        /// <summary>
        /// A trigger set here stays true, and GetBool reports it as true, until SetBool clears it;
        /// Unity resets a trigger on its own once a transition consumes it.
        /// </summary>
        public void SetTrigger(string name)
        {
            parameters[name] = true;
            play(name);
        }

        void play(string trigger)
        {
            if (keys.Any(k => k.trigger == trigger))
                playing[trigger] = 0;
        }

        internal void advance(float deltaTime)
        {
            if (!isActiveAndEnabled)
            {
                wasActive = false;
                playing.Clear();
                return;
            }
            if (!wasActive)
                play("");
            wasActive = true;
            foreach (var clip in playing.ToArray())
            {
                float end = clip.Value + deltaTime;
                playing[clip.Key] = end;
                Key[] clipKeys = keys.Where(k => k.trigger == clip.Key).ToArray();
                foreach (Key key in clipKeys.Where(k => k.curve != null))
                    foreach (Component target in GetComponents<Component>().Where(key.component.IsInstanceOfType))
                    {
                        float value = key.curve.Evaluate(end);
                        FieldInfo field = key.component.GetField(key.member);
                        PropertyInfo property = key.component.GetProperty(key.member);
                        if (field != null)
                            field.SetValue(target, value);
                        else
                            property.SetValue(target, property.PropertyType == typeof(bool) ? value >= 0.5f : (object)value);
                    }
                foreach (Key key in clipKeys.Where(k => k.curve == null && k.time >= clip.Value && k.time < end))
                    Engine.sendMessage(gameObject, key.function);
                if (clipKeys.All(k => end > (k.curve == null ? k.time : k.curve.keys.Last().time)))
                    playing.Remove(clip.Key);
            }
        }
    }
}
