// Stand-in for Unity's scripting attributes (core module): they only mark code here; RequireComponent
// and RuntimeInitializeOnLoadMethod are read by the stand-in engine.
using System;

namespace UnityEngine {
	public sealed class SerializeField : Attribute { }
	public abstract class PropertyAttribute : Attribute { }
	/// <summary>
	/// The constructors of these property attributes drop their arguments in this stub, while
	/// Unity's keep them in public fields such as tooltip, header, min and max.
	/// </summary>
	public class TooltipAttribute : PropertyAttribute {
		public TooltipAttribute(string tooltip) { }
	}
	public class HeaderAttribute : PropertyAttribute {
		public HeaderAttribute(string header) { }
	}
	public sealed class RangeAttribute : PropertyAttribute {
		public RangeAttribute(float min, float max) { }
	}
	public sealed class MinAttribute : PropertyAttribute {
		public MinAttribute(float min) { }
	}
	public class TextAreaAttribute : PropertyAttribute {
		public TextAreaAttribute(int minLines, int maxLines) { }
	}
	public sealed class MultilineAttribute : PropertyAttribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		internal readonly Type required;
		public RequireComponent(Type requiredComponent) { required = requiredComponent; }
	}
	public sealed class CreateAssetMenuAttribute : Attribute {
		public string menuName, fileName;
	}
	public sealed class ExecuteInEditMode : Attribute { }

	public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad }
	public class RuntimeInitializeOnLoadMethodAttribute : Attribute {
		public RuntimeInitializeLoadType loadType { get; }
		public RuntimeInitializeOnLoadMethodAttribute() { }
		public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { this.loadType = loadType; }
	}
}
