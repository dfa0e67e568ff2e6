/*
 * Toggles between two camera objects. Each ChooseAR call flips the static Is_ARCamera flag, then
 * activates the AR camera and deactivates the normal one, or the reverse. The flag is static and
 * starts false, so the first call in a run turns the AR camera on and the second turns it off.
 */
using UnityEngine;
//======================================================================================================================
/// <summary>
/// Switches between the AR camera and the normal one.
/// </summary>
public class Melrovik_ChooseAR : MonoBehaviour
{
	//==================================================================================================================
	public static bool Is_ARCamera;
	//==================================================================================================================
	public GameObject arCamera;
	public GameObject normalCamera;
	//==================================================================================================================
	public void ChooseAR()
	{
		Is_ARCamera = !Is_ARCamera;
		arCamera.SetActive(Is_ARCamera);
		normalCamera.SetActive(!Is_ARCamera);
	}
	//==================================================================================================================
}
