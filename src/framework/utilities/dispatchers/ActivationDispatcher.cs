/*
 * Raises events carrying its GameObject when this component is enabled or disabled. While
 * ApplicationStatus.WantsToQuit is true, each event is skipped unless its matching force flag is
 * set, either in the inspector or through the public properties.
 */
using framework.core;
using System;
using UnityEngine;

namespace framework.utilities.dispatchers
{
    public class ActivationDispatcher : MonoBehaviour
    {
        public event Action<GameObject> OnObjectActivated;
        public event Action<GameObject> OnObjectDeactivated;

        [SerializeField]
        private bool ForceActivationEventOnApplicationQuit;
        [SerializeField]
        private bool ForceDeActivationEventOnApplicationQuit;

        public bool ForceActivationEvent { get => ForceActivationEventOnApplicationQuit; set => ForceActivationEventOnApplicationQuit = value; }
        public bool ForceDeActivationEvent { get => ForceDeActivationEventOnApplicationQuit; set => ForceDeActivationEventOnApplicationQuit = value; }


        private void OnEnable()
        {
            // Enabling during quit would otherwise notify listeners about objects being torn down.
            if (!ForceActivationEventOnApplicationQuit && ApplicationStatus.WantsToQuit) return;

            OnObjectActivated?.Invoke(gameObject);
        }

        private void OnDisable()
        {
            if (!ForceDeActivationEventOnApplicationQuit && ApplicationStatus.WantsToQuit) return;
            
            OnObjectDeactivated?.Invoke(gameObject);
        }

    }
}
