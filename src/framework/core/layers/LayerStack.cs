/*
 * Keeps an ordered list of Layer objects, told apart by UUID, and lets callers switch them on and
 * off by layer mask. Adding a layer subscribes the stack to its enable and disable callbacks,
 * which are relayed through OnLayerEnabled and OnLayerDisabled. Removing or clearing unsubscribes
 * them again. Lookups and bulk operations work on a copy of the list taken from the Layers
 * property.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using framework.utilities;

namespace framework.core.layers {
	public class LayerStack {
		public readonly int MAX_LAYERMASK = 32;
		public delegate void LayerStackLayerEvent(Layer layer);

		public LayerStackLayerEvent OnLayerEnabled;
		public LayerStackLayerEvent OnLayerDisabled;
		private List<Layer> layers;
		private LayerMask layer_masks;

		public int Count => Layers.Length;
		/// <summary>
		/// Each read builds a new array, so Count and the indexer copy the list on every call, and
		/// edits to the result don't touch the stack.
		/// </summary>
		public Layer[] Layers {
			get {
				if (this.layers == null) {
					this.layers = new List<Layer>();
				}
				return this.layers.ToArray();
			}
		}

		public LayerMask Masks => layer_masks;
		public Layer this[int key] => Layers[key];

		public LayerStack(LayerMask Layers) {
			layer_masks = Layers;
			this.layers = new List<Layer>();
		}

		public void pushBack(Layer layer) {
			// make sure we dont have this layer already
			if (this.layers.Find((Layer l) => { return l.UUID == layer.UUID; }) != null) {
				return;
			}

			layer.OnEnable += onLayerEnabled;
			layer.OnDisable += onLayerDisabled;
			this.layers.Add(layer);
		}

		public void pushFront(Layer layer) {
			insert(layer, 0);
		}

		public void insert(Layer layer, int index) {
			if (this.layers.Find((Layer l) => { return l.UUID == layer.UUID; }) != null) {
				return;
			}
			layer.OnEnable += onLayerEnabled;
			layer.OnDisable += onLayerDisabled;
			// List.Insert throws if index is below 0 or above the current count; pushFront uses 0.
			this.layers.Insert(index, layer);
		}

		public void removeLayer(string name) {
			// Removes only the first layer with that name.
			Layer layer = this.layers.Find((Layer elem) => { return elem.Name == name; });
			if (layer == null) {
				return;
			}
			layer.OnEnable -= onLayerEnabled;
			layer.OnDisable -= onLayerDisabled;
			this.layers.Remove(layer);
		}

		public void removeLayer(Layer layer) {
			Layer l = this.layers.Find((Layer elem) => { return elem.UUID == layer.UUID; });
			if (l == null) {
				return;
			}
			l.OnEnable -= onLayerEnabled;
			l.OnDisable -= onLayerDisabled;
			this.layers.Remove(l);
		}

		public void clear() {
			foreach (Layer layer in this.layers) {
				layer.OnEnable -= onLayerEnabled;
				layer.OnDisable -= onLayerDisabled;
			}
			this.layers.Clear();
		}

		public void enableLayer(LayerMask mask) {
			// Matches layers whose index bit is set in the mask: a layer with Value 3 gives 1 << 3
			// = 8, so mask 0b1000 (8) matches it and 0b0100 does not.
			Layer[] layers = Array.FindAll<Layer>(Layers, (Layer l) => { return (((1 << l.Value) & mask) != 0); });
			if (layers == null || layers.Length == 0) {
				return;
			}

			foreach (Layer layer in layers) {
				layer.enable();
			}
		}

		public void disableLayer(LayerMask mask) {
			Layer[] layers = Array.FindAll<Layer>(Layers, (Layer l) => { return (((1 << l.Value) & mask) != 0); });
			if (layers == null || layers.Length == 0) {
				return;
			}

			foreach (Layer layer in layers) {
				layer.disable();
			}
		}

		public bool isEnabled(LayerMask mask) {
			Layer[] layers = Array.FindAll<Layer>(Layers, (Layer l) => { return (((1 << l.Value) & mask) != 0); });
			if (layers == null || layers.Length == 0) {
				return false;
			}

			bool enabled = false;
			foreach (Layer layer in layers) {
				// True when any matching layer is enabled; false when none match or all matching
				// layers are disabled.
				enabled |= layer.Enabled;
			}

			return enabled;
		}

		public Layer findLayer(int layerToBeFound) {
			Predicate<Layer> match = (Layer layer) => {
				return ((1 << layer.Value) & layerToBeFound) != 0;
			};
			// Returns the first matching layer in stack order, or null when none matches.
			return Array.Find(Layers, match);
		}

		public Layer[] findLayers(int layerToBeFound) {
			Predicate<Layer> match = (Layer layer) => {
				return ((1 << layer.Value) & layerToBeFound) != 0;
			};
			return Array.FindAll(Layers, match);
		}
		
		public void disableAll() {
			foreach (Layer layer in Layers) {
				layer.disable();
			}
		}

		private void onLayerEnabled(Layer layer) {
			if (OnLayerEnabled != null) {
				OnLayerEnabled(layer);
			}
		}

		private void onLayerDisabled(Layer layer) {
			if (OnLayerDisabled != null) {
				OnLayerDisabled(layer);
			}
		}

		public IEnumerator GetEnumerator() {
			// A public GetEnumerator lets foreach walk the stack, over a snapshot of the list.
			return new Enumerator<Layer>(this.layers.ToArray());
		}
	}
}
