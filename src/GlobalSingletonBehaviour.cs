/*
 * Gives each behaviour type T one shared instance, reached through the instance property. The
 * getter uses the cached _instance first. If that is empty it takes the first active T in the
 * scene, and failing that it creates a GameObject named after T and adds T to it. Awake overwrites
 * the cache with the newest T to wake, and OnDestroy clears it only when the destroyed object is
 * the cached one. Subclasses put their wake-up work in DoAwake, which runs right after the cache
 * is set, so instance already points at the new object there.
 */
using UnityEngine;
//======================================================================================================================
/// <summary>
/// The one behaviour of type T: the one in the scene, else a new GameObject with T.
/// </summary>
public class GlobalSingletonBehaviour<T> : MonoBehaviour where T : GlobalSingletonBehaviour<T>
{
	//==================================================================================================================
	protected static T _instance;
	//==================================================================================================================
	public static T instance
	{
		get
		{
			// A destroyed instance compares equal to null, so the cache is looked up again once
			// the old object is gone.
			if(_instance == null)
				_instance = FindObjectOfType<T>();
			if(_instance == null)
				_instance = new GameObject(typeof(T).Name).AddComponent<T>();

			return _instance;
		}
	}
	//==================================================================================================================
	public static void Release(bool destroyGameObject)
	{
		if(_instance == null)
			return;

		// With false only the component goes, and its GameObject stays in the scene.
		if(destroyGameObject)
			Destroy(_instance.gameObject);
		else
			Destroy(_instance);
	}
	//==================================================================================================================
	protected virtual void DoAwake()
	{
	}
	//==================================================================================================================
	void Awake()
	{
		_instance = (T)this;
		DoAwake();
	}
	//==================================================================================================================
	void OnDestroy()
	{
		if(_instance == this)
			_instance = null;
	}
	//==================================================================================================================
}
