/*
 * Gathers one segment description per supplied Tilemap, kept in the order given, and exposes them
 * as an array or through an enumerator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Tilemaps;
using framework.utilities;

namespace cynoro.world {
    public class TilemapWorldInformation : IWorldInformation, IEnumerable {
        private List<IWorldSegmentInformation> information;

        /// <summary>
        /// Returns a new array on each read, so changing that array leaves the stored list
        /// unchanged.
        /// </summary>
        public IWorldSegmentInformation[] Information {
            get {
                return information.ToArray();
            }
        }

        public TilemapWorldInformation(Tilemap[] tilemaps) {
            information = new List<IWorldSegmentInformation>();

            foreach(Tilemap tm in tilemaps) {
                information.Add(new TilemapWorldSegmentInformation(tm));
            }
        }

        public IEnumerator GetEnumerator() {
            return new Enumerator<IWorldSegmentInformation>(information.ToArray());
        }
    }
}
