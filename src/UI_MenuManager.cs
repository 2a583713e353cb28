/*
 * Holds the colours shared by menu buttons; UI_Button reads DefaultPressed for its press tint.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_MenuManager : MonoBehaviour {
	
	public Color DefaultWhite;
	public Color DefaultBlack;
	public Color DefaultPressed; 
	
}
