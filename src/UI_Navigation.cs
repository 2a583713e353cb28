/*
 * PressedButton sends Open to one menu first, then Close to the other.
 */
using UnityEngine;

public class UI_Navigation : MonoBehaviour {

	public GameObject MenuToOpen;
	public GameObject MenuToClose;
	
	public void PressedButton () {
		MenuToOpen.SendMessage("Open");
		MenuToClose.SendMessage("Close");		
	}
}
