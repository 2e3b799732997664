namespace Core
{
    /// <summary>
    /// One instance of T per process, made on first use. Initialize runs once with that instance,
    /// and Release runs Cleanup and drops it, so the next Instance() makes a new one.
    /// </summary>
    public class Singleton<T> where T : Singleton<T>, new()
    {
        private static T m_instance;

        public static T Instance()
        {
            if (m_instance == null)
            {
                m_instance = new T();
                m_instance.Initialize(m_instance);
            }
            return m_instance;
        }

        public static void Release()
        {
            if (m_instance != null)
            {
                m_instance.Cleanup();
                m_instance = null;
            }
        }

        protected virtual bool Initialize(T m_instance)
        {
            return true;
        }

        protected virtual void Cleanup()
        {
        }
    }
}
