// A plain stand-in for Unity's engine, not Unity: the members of UnityEngine, UnityEngine.UI and TMPro
// that the Crusade-2 scripts call, and the two that the example needs to build its scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        // Copies the GameObject with its components; each copied component belongs to the copy.
        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = new GameObject();
            copy.SetActive(original.activeSelf);
            foreach (Component component in original.components)
            {
                copy.components.Add(component.CopyTo(copy));
            }
            return copy;
        }

        /// <summary>
        /// Destroy only deactivates the object here, unlike Unity, which removes it after the
        /// current frame.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            obj.SetActive(false);
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found) return found;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component { }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }

    public class Canvas : Component
    {
        public bool enabled = true;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        // From min up to, not including, max.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Time
    {
        // Set by the host before each frame.
        public static float deltaTime;
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName;
    }

    public class SerializeField : Attribute { }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float value;
        public float maxValue;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}
