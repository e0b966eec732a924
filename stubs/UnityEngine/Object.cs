// Stands in for UnityEngine.Object: names, Unity's null for destroyed objects, Instantiate as a deep copy,
// Destroy and the FindObjectOfType searches over the active objects of the loaded scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string _name = string.Empty;
        internal bool _destroyed;

        public virtual string name { get => _name; set => _name = value; }

        internal Object CloneRaw() => (Object)MemberwiseClone();

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o._destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);

        public override int GetHashCode() => base.GetHashCode();

        public static void DontDestroyOnLoad(Object target)
        {
        }

        /// <summary>
        /// Destruction happens at once, so the object reads as null immediately. Unity defers it
        /// until after the current frame's update.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.transform.SetParent(null, false);
                gameObject.MarkDestroyed();
            }
            else if (obj is Component component && !(obj is Transform))
            {
                component.gameObject._components.Remove(component);
                component._destroyed = true;
                PlayerLoop.Forget(component);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> result = new List<T>();
            foreach (GameObject gameObject in PlayerLoop.Objects)
            {
                if (!gameObject.InScene || !gameObject.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component component in gameObject._components)
                {
                    if (component is T match)
                    {
                        result.Add(match);
                    }
                }
            }
            return result.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = source.transform.position;
            copy.transform.localRotation = source.transform.rotation;
            foreach (Object clone in map.Values)
            {
                if (clone is Component component)
                {
                    Remap(component, map);
                }
            }
            PlayerLoop.OnEnterScene(copy);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.activeSelf, source.tag);
            map[source] = copy;
            foreach (Component component in source._components)
            {
                // MemberwiseClone copies every field, including non-serialized ones. Copy then
                // gives arrays and generic lists new instances but leaves other collections shared
                // with the original. Unity's Instantiate copies only serialized fields.
                Component clone = (Component)component.CloneRaw();
                clone._gameObject = copy;
                clone.OnCloned();
                copy._components.Add(clone);
                map[component] = clone;
            }
            if (parent != null)
            {
                copy.transform._parent = parent;
                parent._children.Add(copy.transform);
            }
            foreach (Transform child in source.transform._children)
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        private static void Remap(Component component, Dictionary<Object, Object> map)
        {
            for (Type type = component.GetType(); IsProjectOrPlugin(type); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    field.SetValue(component, Copy(field.GetValue(component), map));
                }
            }
        }

        private static bool IsProjectOrPlugin(Type type) => type != null && type.Namespace != "UnityEngine";

        private static object Copy(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Copy(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Copy(item, map));
                }
                return copy;
            }
            return value;
        }
    }
}
