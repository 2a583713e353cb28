using UnityEngine;

/// <summary>
/// On the dot: tells the manager while the pointer is over it, so a tap counts as a hit.
/// </summary>
public class DotTrigger : MonoBehaviour
{
	public Manager ManagerScript;

	void OnTriggerEnter2D (Collider2D other)
	{
		ManagerScript.InTrigger = true;
	}

	void OnTriggerExit2D (Collider2D other)
	{
		ManagerScript.InTrigger = false;
	}
}
