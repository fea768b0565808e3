/*
 * Wraps one Unity layer index with its name, an enabled flag and a unique id. enable and disable
 * set the flag first and then call any subscribed callback, which LayerStack relays to its own
 * listeners.
 */
using System;
using UnityEngine;

namespace framework.core.layers {
    public class Layer {
		public delegate void LayerEvent(Layer layer);

		public string Name { get; private set; }
		public bool Enabled { get; private set; } = true;
		public int Value { get; } = -1;
		public LayerEvent OnEnable;
		public LayerEvent OnDisable;
		private Guid uuid;
		public Guid UUID => uuid;

		public Layer(int layer) {
			// A new id per instance, so two Layer objects for the same index are still distinct.
			uuid = Guid.NewGuid();
			Name = LayerMask.LayerToName(layer);
			Enabled = true;
			Value = layer;
		}

		public void enable() {
			Enabled = true;
			if (OnEnable != null) {
				OnEnable(this);
			}
		}

		public void disable() {
			Enabled = false;
			if (OnDisable != null) {
				OnDisable(this);
			}
		}
	}
}
