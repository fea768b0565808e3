/*
 * Base notebook entry whose identity is a new random Guid made for each instance.
 */
using System;
using UnityEngine;

namespace cynoro
{
    public class NotebookItem
    {
        public Guid UUID { get { return uuid; } }
        private Guid uuid;

        public NotebookItem()
        {
            uuid = Guid.NewGuid();
        }
    }
}
