using UnityEngine;

namespace framework.gameframework
{
    /// <summary>
    /// Marker component. Only its transform is used, as the spawn position and rotation.
    /// </summary>
    public class PlayerStart : MonoBehaviour
    {

    }

}
