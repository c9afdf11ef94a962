// Stands in for the native-services plug-in's SA.Common.Pattern.Singleton: a component made on first use, kept across scenes.
using UnityEngine;

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T ms_instance = null;

        public static T Instance
        {
            get
            {
                if (null == ms_instance)
                {
                    GameObject gameObj = new GameObject(typeof(T).Name);
                    ms_instance = gameObj.AddComponent<T>();
                    DontDestroyOnLoad(gameObj);
                }
                return ms_instance;
            }
        }
    }
}
