using UnityEngine;

/// <summary>
/// The loading overlay shown while an interstitial opens; it sits on a child of the DMAD object.
/// </summary>
public class RemoteAds : MonoBehaviour {

    public GameObject LoadingPanel;

	void Awake () {
		DMAD.Instance.LoadingObject = this;
	}

	public void ShowLoading () {
		LoadingPanel.SetActive (true);
	}

	public void HideLoading () {
		LoadingPanel.SetActive (false);
	}
}
