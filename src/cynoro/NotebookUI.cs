/*
 * HUD that lists a notebook's items: show creates one NotebookUIElement per item under Container,
 * and hide destroys them all and empties the list.
 */
using framework.ui.hud;
using System.Collections.Generic;
using UnityEngine;

namespace cynoro
{
    class NotebookUI : HUD
    {
        [SerializeField] private Transform Container;
        [SerializeField] private NotebookUIElement Prefab;

        private List<NotebookUIElement> notebook_elements;

        protected override void Start()
        {
            base.Start();
            notebook_elements = new List<NotebookUIElement>();
        }

        public void show(Notebook notebook)
        {
            // Elements are appended, not replaced, so show relies on hide having run before it is
            // called again.
            foreach (var item in notebook.Items)
            {
                var element = Instantiate(Prefab);
                element.transform.position = Vector3.zero;
                element.transform.rotation = Quaternion.identity;
                // SetParent with one argument keeps the world position set above.
                element.transform.SetParent(Container);
                element.store(item);
                notebook_elements.Add(element);
            }
        }

        public void hide()
        {
            if (notebook_elements.Count > 0)
            {
                foreach (var item in notebook_elements)
                {
                    Destroy(item.gameObject);
                }
                
                notebook_elements.Clear();
            }
        }
    }
}
