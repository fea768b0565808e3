/*
 * Keeps one lazily created T per type argument. Instance builds it on first read. createInstance
 * always replaces the current instance, and after destroyInstance the next read of Instance builds
 * a fresh T.
 */
namespace framework.utilities.patterns {

    public class Singleton<T> where T : class, new() {
        private static T instance;

        public static T Instance {
            get {
                if(instance == null)
                    createInstance();
                return instance;
            }
        }

        /// <summary>
        /// Returns null when the instance is not a U.
        /// </summary>
        public static U getAs<U>() where U : class, new() {
            return Instance as U;
        }

        public static void createInstance() {
            instance = new T();
        }

        public static void destroyInstance() {
            instance = null;
        }
    }
}
