/*
 * Notebook entry holding one letter type; its displayed text is LetterType's own string form,
 * shown by NotebookUIElement.
 */
using UnityEngine;

namespace cynoro
{
    public class LetterNotebookItem : NotebookItem
    {
        public LetterType LetterType { get { return letter_type; } }
        private LetterType letter_type;

        public LetterNotebookItem(LetterType letter)
        {
            letter_type = letter;
        }

        public override string ToString()
        {
            return letter_type.ToString();
        }
    }   
}
