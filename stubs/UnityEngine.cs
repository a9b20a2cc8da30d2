// Stand-in for Unity, the host engine (not rebuilt); Time.PlayFrame is its own, to play a frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<MonoBehaviour> Live = new List<MonoBehaviour>();

        public static T FindObjectOfType<T>() where T : Object
        {
            return Live.OfType<T>().FirstOrDefault();
        }

        public static void Destroy(MonoBehaviour obj)
        {
            // Removal here is immediate, whereas Unity defers destruction to the end of the frame.
            Live.Remove(obj);
        }
    }

    public class MonoBehaviour : Object
    {
        public void SendMessage(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class GameObject : Object
    {
        public GameObject(string name)
        {
        }

        public T AddComponent<T>() where T : MonoBehaviour
        {
            T component = Activator.CreateInstance<T>();
            Live.Add(component);
            component.SendMessage("Awake");
            return component;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Advances only through PlayFrame in this stub, whereas Unity tracks real elapsed time.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }

        public static void PlayFrame(float seconds)
        {
            realtimeSinceStartup += seconds;
            foreach (var behaviour in Object.Live.ToArray())
            {
                behaviour.SendMessage("Update");
            }
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = AppContext.BaseDirectory + "Resources/" + path + ".asset";
            if (!File.Exists(file))
            {
                return null;
            }

            T asset = Activator.CreateInstance<T>();
            foreach (var line in File.ReadAllLines(file))
            {
                string[] pair = line.Split(':', 2);
                for (Type type = typeof(T); type != null; type = type.BaseType)
                {
                    FieldInfo field = type.GetField(pair[0], BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                    if (field != null && field.IsDefined(typeof(SerializeField)))
                    {
                        field.SetValue(asset, Convert.ChangeType(pair[1].Trim(), field.FieldType));
                    }
                }
            }
            return asset;
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
        public int order;
    }
}
