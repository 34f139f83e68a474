/*
 * Keeps one instance alive across scene loads and destroys later copies. It stores the coin total,
 * high score and an ads flag in PlayerPrefs, and saves to disk after each write.
 */
using UnityEngine;

public class DataScript : MonoBehaviour {
	public static DataScript Instance;

	void Awake () {
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad(gameObject);
		} else {
			if (this != Instance) {
				Destroy(this.gameObject);
			}
		}
	}

	void Start() {
		if (! PlayerPrefs.HasKey ("IsTraining")) {
			PlayerPrefs.SetInt("IsTraining", 0);
		}
		PlayerPrefs.Save ();
	}

	public int GetCoin() {
		return PlayerPrefs.GetInt ("Coin");
	}

	public void SaveCoin(int numCoin) {
		// Adds to the stored total rather than replacing it: a stored 120 plus 30 saves 150, and a
		// missing key reads as 0.
		int total = GetCoin ();
		total = total+numCoin;
		PlayerPrefs.SetInt ("Coin", total);
		PlayerPrefs.Save ();
	}

	public int GetHiScore() {
		return PlayerPrefs.GetInt ("HiScore");
	}

	public void SaveHiScore(int newHiScore) {
		PlayerPrefs.SetInt ("HiScore", newHiScore);
		PlayerPrefs.Save ();
	}


	// Remove ads stuff
	public bool HasBuyRemoveAds() {
		int hasBuy = PlayerPrefs.GetInt ("RemoveAds");
		// Any nonzero value counts as bought, and a missing key reads as 0, so it counts as not
		// bought.
		if (hasBuy == 0)
			return false;
		else
			return true;
	}

	public void BuyRemoveAds() {
		PlayerPrefs.SetInt("RemoveAds", 1);
		PlayerPrefs.Save ();
	}
}
