using System;
using UnityEngine;
//======================================================================================================================
[Serializable]
public class ParentalGateService
{
	//==================================================================================================================
	/// <summary>
	/// The gate view's prefab, with a ParentalGateView on it.
	/// </summary>
	public GameObject uiViewPrefab;
	//==================================================================================================================
	/// <summary>
	/// Shows the gate; onPassed is called with the gate's behaviour once the right answer is given.
	/// </summary>
	public void CreateUIView(Action<MonoBehaviour> onPassed)
	{
		var view = GameObject.Instantiate(uiViewPrefab);
		AppState.instance.UIViewMode |= MageAppUIViewMode.ParentalGateView;
		view.GetComponent<ParentalGateView>().onPassed = onPassed;
	}
	//==================================================================================================================
}
