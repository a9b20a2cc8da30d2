/*
 * Instance searches for a live component of type T on every access, and only when none exists does
 * it create a GameObject named after T with a new T.
 */
using UnityEngine;

namespace PlatformTools.Common
{
    public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static T Instance
        {
            get { return FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>(); }
        }
    }
}
