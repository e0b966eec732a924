// Stands in for UnityEngine.GameObject: a named, tagged node of the scene holding components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _prefab;
        private bool _activeSelf;

        public string tag { get; set; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components) : this(name, true, "Untagged")
        {
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            Attach(rect ? new RectTransform() : new Transform());
            foreach (Type type in components)
            {
                if (type != typeof(RectTransform) && type != typeof(Transform))
                {
                    AddComponent(type);
                }
            }
        }

        internal GameObject(string name, bool active, string tag)
        {
            this.name = name;
            _activeSelf = active;
            this.tag = tag;
            PlayerLoop.Objects.Add(this);
        }

        public Transform transform => (Transform)_components[0];

        public GameObject gameObject => this;

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool InScene
        {
            get
            {
                Transform root = transform;
                while (root.parent != null)
                {
                    root = root.parent;
                }
                return !_destroyed && !root.gameObject._prefab;
            }
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            if (wasActive && !activeInHierarchy)
            {
                PlayerLoop.OnDeactivated(this);
            }
            else if (!wasActive && activeInHierarchy)
            {
                PlayerLoop.OnEnterScene(this);
            }
        }

        /// <summary>
        /// Only compares strings, so an undefined tag gives false here. Unity reports an error for
        /// a tag that is not defined.
        /// </summary>
        public bool CompareTag(string value) => tag == value;

        private void Attach(Component component)
        {
            component._gameObject = this;
            _components.Add(component);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && !(transform is RectTransform))
            {
                RectTransform rect = new RectTransform();
                rect._gameObject = this;
                transform.CopyTo(rect);
                _components[0] = rect;
                return rect;
            }
            foreach (RequireComponent require in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (GetComponent(require.m_Type0) == null)
                {
                    AddComponent(require.m_Type0);
                }
            }
            // DisallowMultipleComponent is not checked, so a second such component is added. Unity
            // refuses to add it.
            Component component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy && InScene && PlayerLoop.SceneLoaded)
            {
                PlayerLoop.Awake(new List<MonoBehaviour> { behaviour });
            }
            return component;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in _components)
            {
                if (type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in _components)
            {
                if (component is T match)
                {
                    return match;
                }
            }
            return default;
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            foreach (Component component in _components)
            {
                if (component is T match)
                {
                    result.Add(match);
                }
            }
            return result.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> result = new List<T>();
            Collect(this, includeInactive, result);
            return result.ToArray();
        }

        private static void Collect<T>(GameObject gameObject, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in gameObject._components)
            {
                if (component is T match)
                {
                    result.Add(match);
                }
            }
            foreach (Transform child in gameObject.transform._children)
            {
                Collect(child.gameObject, includeInactive, result);
            }
        }

        public T GetComponentInParent<T>()
        {
            // Inactive objects are not skipped. Unity's GetComponentInParent without
            // includeInactive ignores components on inactive objects.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        internal void MarkDestroyed()
        {
            foreach (Transform child in transform._children.ToArray())
            {
                child.gameObject.MarkDestroyed();
            }
            _destroyed = true;
            foreach (Component component in _components)
            {
                component._destroyed = true;
                PlayerLoop.Forget(component);
            }
            PlayerLoop.Objects.Remove(this);
        }
    }
}
