/*
 * Holds one promoted app's icon, name and link: UpData sets all three and OnClick opens the link.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrossPromoItemButton : MonoBehaviour {
	public Image icon;
	public Text label;
	public string link;

	public void UpData(Sprite sprite, string link, string name) {
		icon.sprite = sprite;
		label.text = name;
		this.link = link;
	}

	public void OnClick() {
		Application.OpenURL(link);
	}
}
