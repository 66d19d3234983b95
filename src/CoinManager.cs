using UnityEngine;

/// <summary>
/// Singleton holding gold (Coins), rubies and stones; each change is saved through StatController.
/// </summary>
public class CoinManager : MonoBehaviour {

	public static CoinManager Instance;

	public long Coins;
	public long Rubys;
	public long Stones;

	void Awake () {
		// A later copy destroys its own object and returns, leaving the first Instance and its
		// loaded totals untouched.
		if (Instance) {
			DestroyImmediate (this.gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad (this.gameObject);

		Coins = Load ("Coins");
		Rubys = Load ("Rubys");
		Stones = Load ("Stones");
	}

	private long Load (string key) {
		long value;
		// A missing or unparsable value leaves 0, because TryParse sets the out value to 0 when it
		// fails.
		long.TryParse (StatController.instance.GetPrefsString (key), out value);
		return value;
	}

	/// <summary>
	/// Every change saves all three totals, not only the one that changed.
	/// </summary>
	private void Save () {
		StatController.instance.SetPrefs ("Coins", Coins.ToString ());
		StatController.instance.SetPrefs ("Rubys", Rubys.ToString ());
		StatController.instance.SetPrefs ("Stones", Stones.ToString ());
	}

	/// <summary>
	/// Amounts are applied without a range check, so removing more than a total holds leaves it
	/// negative.
	/// </summary>
	public void AddCoins (int amount) { Coins += amount; Save (); }
	public void AddRubys (int amount) { Rubys += amount; Save (); }
	public void AddStones (int amount) { Stones += amount; Save (); }
	public void RemoveCoins (int amount) { Coins -= amount; Save (); }
	public void RemoveRubys (int amount) { Rubys -= amount; Save (); }
	public void RemoveStones (int amount) { Stones -= amount; Save (); }
}
