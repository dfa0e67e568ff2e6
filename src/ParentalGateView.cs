using System;
using UnityEngine;
//======================================================================================================================
/// <summary>
/// Asks a sum of two random digits; only the right answer lets the caller go on.
/// </summary>
public class ParentalGateView : MonoBehaviour
{
	//==================================================================================================================
	static readonly System.Random random = new System.Random();
	//==================================================================================================================
	public Action<MonoBehaviour> onPassed;
	private int _answer;
	//==================================================================================================================
	void Awake()
	{
		int a = random.Next(10), b = random.Next(10);
		_answer = a + b;
		Debug.Log("Parental gate: how much is " + a + " + " + b + "?");
	}
	//==================================================================================================================
	/// <summary>
	/// Any answer clears the mode and closes the view; only the right one calls onPassed.
	/// </summary>
	public void Answer(int reply)
	{
		AppState.instance.UIViewMode &= ~MageAppUIViewMode.ParentalGateView;
		Destroy(gameObject);
		if(reply == _answer && onPassed != null)
			onPassed(this);
	}
	//==================================================================================================================
}
