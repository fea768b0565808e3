/*
 * Raises OnObjectDestroyed with its GameObject when this component is destroyed, skipping it while
 * the application is quitting unless ForceEvent is set.
 */
using framework.core;
using System;
using UnityEngine;

namespace framework.utilities.dispatchers
{
    public class DestroyDispatcher : MonoBehaviour
    {
        public event Action<GameObject> OnObjectDestroyed;

        [SerializeField]
        private bool ForceDestroyEventOnApplicationQuit;

        public bool ForceEvent { get => ForceDestroyEventOnApplicationQuit; set => ForceDestroyEventOnApplicationQuit = value; }

        private void OnDestroy()
        {
            if (!ForceDestroyEventOnApplicationQuit && ApplicationStatus.WantsToQuit) return;

            OnObjectDestroyed?.Invoke(gameObject);
        }

    }
}
