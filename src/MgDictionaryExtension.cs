/*
 * Dictionary helpers. SafeGet returns the value for a key, or the given default when the key is
 * missing: SafeGet(d, "x", 0) on an empty d gives 0. SafeSet writes through the indexer, so an
 * existing key is overwritten instead of throwing as Add would.
 */
using System.Collections.Generic;
//======================================================================================================================
public static class MgDictionaryExtension
{
	//==================================================================================================================
	public static TValue SafeGet<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
	{
		TValue value;
		return dictionary.TryGetValue(key, out value) ? value : defaultValue;
	}
	//==================================================================================================================
	public static void SafeSet<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
	{
		dictionary[key] = value;
	}
	//==================================================================================================================
}
