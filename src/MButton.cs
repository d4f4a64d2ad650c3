/*
 * Click calls onClick with this button, or does nothing while it is unset.
 */
using UnityEngine;

public class MButton : MonoBehaviour {
	public System.Action<MButton> onClick;

	public void Click() {
		if (onClick != null)
			onClick(this);
	}
}
