// Stand-in for the FullInspector package (serialization and inspector attributes): the types and
// attributes the scripts name. They carry nothing the app reads; assets load through the engine
// stand-in's Resources.
using System;

namespace FullInspector
{
	public enum CommentType
	{
		None,
		Info,
		Warning
	}

	public class BaseObject
	{
	}

	public class FullSerializerSerializer
	{
	}

	public class BaseScriptableObject<TSerializer> : UnityEngine.ScriptableObject
	{
	}

	/// <summary>
	/// Constructor arguments are dropped in this stub, so no order, margin, tooltip, header or
	/// range reaches an inspector as it does in FullInspector.
	/// </summary>
	public sealed class InspectorOrderAttribute : Attribute
	{
		public InspectorOrderAttribute(double order) { }
	}

	public sealed class ShowInInspectorAttribute : Attribute
	{
	}

	public sealed class InspectorHidePrimaryAttribute : Attribute
	{
	}

	public sealed class InspectorMarginAttribute : Attribute
	{
		public InspectorMarginAttribute(int margin) { }
	}

	public sealed class InspectorTooltipAttribute : Attribute
	{
		public InspectorTooltipAttribute(string tooltip) { }
	}

	public sealed class InspectorHeaderAttribute : Attribute
	{
		public InspectorHeaderAttribute(string header) { }
	}

	public sealed class InspectorCommentAttribute : Attribute
	{
		public InspectorCommentAttribute(string comment) { }

		public InspectorCommentAttribute(CommentType type, string comment) { }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public sealed class InspectorCategoryAttribute : Attribute
	{
		public InspectorCategoryAttribute(string category) { }
	}

	public sealed class InspectorShowIfAttribute : Attribute
	{
		public InspectorShowIfAttribute(string memberName) { }
	}

	public sealed class InspectorDividerAttribute : Attribute
	{
	}

	public sealed class NotSerializedAttribute : Attribute
	{
	}

	public sealed class InspectorNameAttribute : Attribute
	{
		public InspectorNameAttribute(string name) { }
	}

	public sealed class InspectorKeyWidthAttribute : Attribute
	{
		public InspectorKeyWidthAttribute(float width) { }
	}

	public sealed class InspectorIndentAttribute : Attribute
	{
	}

	public sealed class InspectorRangeAttribute : Attribute
	{
		public InspectorRangeAttribute(float min, float max) { }
	}
}
