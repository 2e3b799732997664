using UnityEngine;

namespace Game
{
    /// <summary>
    /// A component of which one instance is used. Instance makes it on a new GameObject when there
    /// is none (or it was destroyed); Awake records the one that Unity creates.
    /// </summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T m_instance;

        public static T Instance
        {
            get
            {
                if (m_instance == null)
                {
                    new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return m_instance;
            }
        }

        protected virtual void Awake()
        {
            m_instance = (T)this;
        }
    }
}
