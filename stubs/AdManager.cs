// Stand-in for the ad service (interstitial ads are not rebuilt): it shows nothing and counts each
// interstitial it is asked for, so that the start and the tests can report it.
using UnityEngine;

public class AdManager : MonoBehaviour {
	public int interstitialsShown;

	public void ShowInterstitial() {
		interstitialsShown++;
	}
}
