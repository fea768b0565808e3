using System;
using UnityEngine;

namespace framework.utilities.patterns.factories {
    public static class ObjectFactory {
        /// <summary>
        /// Makes a new GameObject called name in the active scene, adds T and then each extra
        /// component type in order, and returns the T.
        /// </summary>
        public static T create<T>(string name, params Type[] extra) where T : Component {
            GameObject obj = new GameObject(name);
            T component = obj.AddComponent<T>();

            foreach(Type type in extra) {
                obj.AddComponent(type);
            }

            return component;
        }
    }
}
