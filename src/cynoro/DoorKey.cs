/*
 * Empty asset type whose instances serve as key identities, matched by instance id.
 */
using UnityEngine;

namespace cynoro
{
    [System.Serializable]
    [CreateAssetMenuAttribute(menuName = "Scriptable Objects/Door Key")]
    public class DoorKey : ScriptableObject
    {

    }
}
