using UnityEngine;

/// <summary>
/// A window shows through the CanvasGroup on its object; the object stays active so scripts can
/// find it by name.
/// </summary>
public class UI_Window : MonoBehaviour
{
	public bool IsOpen
	{
		get { return GetComponent<CanvasGroup> ().alpha == 1; }
	}

	public void Open ()
	{
		Show (true);
	}

	public void Close ()
	{
		Show (false);
	}

	private void Show (bool open)
	{
		CanvasGroup group = GetComponent<CanvasGroup> ();
		group.alpha = open ? 1 : 0;
		group.interactable = open;
		group.blocksRaycasts = open;
	}
}
