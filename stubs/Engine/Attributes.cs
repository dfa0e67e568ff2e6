// Stand-in for the engine's attributes that the scripts put on their members and classes.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public sealed class DisallowMultipleComponent : Attribute
	{
	}
}

// The engine's UI namespace, named by ExitBtn.cs; nothing in it is used.
namespace UnityEngine.UI
{
	internal static class Namespace
	{
	}
}
