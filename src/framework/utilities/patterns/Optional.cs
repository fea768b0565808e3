/*
 * Pairs a value with a flag saying whether it is set, in a form Unity can serialize and show in
 * the inspector. The non-generic Optional base lets code refer to any Optional without naming T.
 * The closed subclasses give fixed concrete types for fields.
 */
using UnityEngine;
using cynoro.world;

namespace framework.utilities.patterns {

    public class Optional { }

    [System.Serializable]
    public class Optional<T> : Optional {
        [Tooltip("Check this to set a value for this instance")]
        [SerializeField] private bool useValue;
        [Tooltip("The value of this instance")]
        [SerializeField] private T value;

        /// <summary>
        /// The flag and the value are independent, so Value can be read or written whatever
        /// UseValue says.
        /// </summary>
        public bool UseValue { get => useValue; set => useValue = value; }
        public T Value { get => value; set => this.value = value; }

        /// <summary>
        /// Prints the stored value only when the flag is set; otherwise the value is ignored.
        /// </summary>
        public override string ToString() {
            if(UseValue) return Value.ToString();
            return "[No Value]";
        }
    }

    [System.Serializable] public class OptionalInt : Optional<int> { }
    [System.Serializable] public class OptionalFloat : Optional<float> { }
    [System.Serializable] public class OptionalString : Optional<string> { }
    [System.Serializable] public class OptionalGameObject : Optional<GameObject> { }
    [System.Serializable] public class OptionalVector2 : Optional<Vector2> { }
    [System.Serializable] public class OptionalVector3 : Optional<Vector3> { }
    [System.Serializable] public class OptionalMonoBehaviour : Optional<MonoBehaviour> { }
}
