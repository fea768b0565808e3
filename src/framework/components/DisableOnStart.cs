using UnityEngine;

namespace framework.components
{
    public class DisableOnStart : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {
            // Start runs only once, so reactivating the object later keeps it active.
            this.gameObject.SetActive(false);
        }
    }
}
