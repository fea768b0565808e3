// Stand-in for TextMeshPro (TMPro): text graphics and the input field with its submit event; host call `submit`.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro {
	public abstract class TMP_Text : MaskableGraphic {
		[SerializeField] protected string m_text = "";
		public virtual string text { get => m_text; set => m_text = value ?? ""; }
	}

	public class TextMeshProUGUI : TMP_Text { }

	public class TMP_InputField : UnityEngine.EventSystems.UIBehaviour {
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		[SerializeField] protected string m_Text = "";
		[SerializeField] private SubmitEvent m_OnSubmit = new SubmitEvent();
		public string text { get => m_Text; set => m_Text = value ?? ""; }
		public SubmitEvent onSubmit { get => m_OnSubmit; set => m_OnSubmit = value; }
	}
}

namespace UnityEngine {
	public static partial class EngineHost {
		// `submit TEXT`: TEXT goes into the first active input field, which then submits as Enter does.
		// False when no input field is active.
		public static bool submit(string text) {
			foreach (TMPro.TMP_InputField field in Object.FindObjectsOfType<TMPro.TMP_InputField>()) {
				if (!field.isActiveAndEnabled) continue;
				field.text = text;
				try { field.onSubmit.Invoke(field.text); }
				catch (Exception e) { Debug.LogException(e); }
				return true;
			}
			return false;
		}
	}
}
