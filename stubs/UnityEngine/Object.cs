/*
 * Stands in for the Unity engine's Object: a name, Unity's null test (a destroyed object counts as
 * null), Instantiate, which clones a GameObject with its children and components and points the
 * clone's references at its own parts, and DestroyImmediate. No rendering: objects only hold
 * their values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o)
        {
            return o is not null && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b) return !a && !b;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        /// <summary>
        /// The clone is built inactive, its fields copied, then given the original's active state,
        /// so its scripts wake with their fields set. Runtime listeners are not copied.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, map);
            foreach (var pair in map.ToList())
            {
                if (!(pair.Key is Component from) || from is Transform) continue;
                for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(from);
                        // Only a field that holds an Object directly is pointed at the clone's
                        // part; a list or array is handed over as the same instance, and private
                        // non-serialized fields are copied too, whereas Unity copies only
                        // serialized fields and remaps references inside copied collections.
                        if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
                        else if (v is UnityEvent) v = new UnityEvent();
                        f.SetValue(pair.Value, v);
                    }
                }
            }
            copy.SetActive(source.activeSelf);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
            go.activeSelf = parent != null && source.activeSelf;
            if (source.transform is RectTransform) go.AddComponent(typeof(RectTransform));
            go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType()));
            }
            foreach (Transform child in source.transform.children.ToList())
            {
                Copy(child.gameObject, go.transform, map);
            }
            return go;
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                go.SetActive(false);
                foreach (Transform child in go.transform.children.ToList()) DestroyImmediate(child.gameObject);
                go.transform.SetParent(null);
                foreach (Component c in go.components) c.destroyed = true;
                Host.objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy) mb.Disable();
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        /// <summary>
        /// Empty here, unlike Unity, which moves the target out of its scene; in this stub a
        /// single-mode load destroys the loaded scene roots, so an object under one is destroyed
        /// with it regardless.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static Object[] FindObjectsOfType(Type type, bool includeInactive)
        {
            return Host.objects.ToList()
                .Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.components.Cast<Object>().Prepend(g))
                .Where(type.IsInstanceOfType).ToArray();
        }
    }
}
