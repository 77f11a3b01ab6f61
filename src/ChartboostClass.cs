using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Shows the interstitial ads. A click on an ad waits for the parental gate, whose answer goes to
/// Chartboost.didPassAgeGate.
/// </summary>
public class ChartboostClass : MonoBehaviour {

	void Start () {
		Chartboost.didPauseClickForConfirmation += didPauseClickForConfirmation;
	}

	public void showAd () {
		Chartboost.showInterstitial (CBLocation.Default);
	}

	void didPauseClickForConfirmation (CBLocation location) {
		Main.getInstnace ()._callChartboost = true;
		Main.getInstnace ().showParentalGate ();
	}
}
