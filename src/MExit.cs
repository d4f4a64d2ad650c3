/*
 * Sets up an exit confirmation dialog: confirming flags the ads manager for exit and shows an
 * interstitial ad, while cancelling only hides the dialog.
 */
using UnityEngine;

public class MExit : MonoBehaviour {

	public MButton accessBtn;
	public MButton cancelBtn;
	public MLabel text;
	public GameObject back;

	// Use this for initialization
	void Start () {
		text.text = "Are you sure?";
		accessBtn.onClick = delegate(MButton a) {
			AdsManager.Instance.exitAds = true;
			AdsManager.Instance.ShowInterstitial();
		};
		cancelBtn.onClick = delegate(MButton a) {
			this.gameObject.SetActive(false);

		};
		// Draws the backdrop at half opacity.
		back.GetComponent<MSprite>().alpha = 0.5f;


	}
	
	// Update is called once per frame
	void Update () {

	}
}
