/*
 * Forwards every pointer press on this element to Manager.Inputer, whichever pointer made it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TapDetect : MonoBehaviour, IPointerDownHandler {
	
	public Manager ManagerScript;

	public void OnPointerDown(PointerEventData eventData)
	{
		
		ManagerScript.Inputer();
	}
}
