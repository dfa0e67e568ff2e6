/*
 * An empty serializable class in Mage.Effects with no settings in it.
 */
using System;
//======================================================================================================================
namespace Mage.Effects
{
	[Serializable]
	public class FadingParams
	{
	}
}
