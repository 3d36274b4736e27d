/*
 * Singleton base for the widget framework: Instance is the one in the scene, or a new object
 * holding it when the scene has none.
 */
using UnityEngine;

namespace milaTor.Widget
{
    public class wSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                }
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return _instance;
            }
        }
    }
}
