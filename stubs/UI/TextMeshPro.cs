// Stand-in for TextMeshPro (TMPro): text graphics and the input field with its submit event; host call `submit`.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro {
	public abstract class TMP_Text : MaskableGraphic {
		[SerializeField] private string shown_text = "";
		public string text { get => shown_text; set => shown_text = value ?? ""; }
	}

	public class TextMeshProUGUI : TMP_Text { }

	public class TMP_InputField : UnityEngine.EventSystems.UIBehaviour {
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		[SerializeField] private string input_text = "";
		[SerializeField] private SubmitEvent submit_event = new SubmitEvent();
		public string text { get => input_text; set => input_text = value ?? ""; }
		public SubmitEvent onSubmit => submit_event;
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
