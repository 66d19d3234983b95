using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton that reads the game's tables from Resources into lists of rows keyed by column name;
/// whole numbers are boxed as int, since the callers cast with (int).
/// </summary>
public class CsvLoader : MonoBehaviour {

	public static CsvLoader Instance;

	public List<Dictionary<string, object>> heroData;
	public List<Dictionary<string, object>> itemsData;
	public List<Dictionary<string, object>> bossData;
	public List<Dictionary<string, object>> godMonsterData;
	public List<Dictionary<string, object>> levelUpData;
	public List<Dictionary<string, object>> rareHeroData;
	public List<Dictionary<string, object>> powerUpData;

	void Awake () {
		if (Instance) {
			DestroyImmediate (this.gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad (this.gameObject);

		heroData = Read ("heroData");
		itemsData = Read ("itemsData");
		bossData = Read ("bossData");
		godMonsterData = Read ("godMonsterData");
		levelUpData = Read ("levelUpData");
		rareHeroData = Read ("rareHeroData");
		powerUpData = Read ("powerUpData");
	}

	private List<Dictionary<string, object>> Read (string file) {
		var rows = new List<Dictionary<string, object>> ();
		string[] lines = Resources.Load<TextAsset> (file).text.Replace ("\r", "").Trim ().Split ('\n');
		string[] header = lines [0].Split (',');

		for (int i = 1; i < lines.Length; i++) {
			string[] values = lines [i].Split (',');
			var row = new Dictionary<string, object> ();
			for (int j = 0; j < header.Length && j < values.Length; j++) {
				int number;
				row [header [j]] = int.TryParse (values [j], out number) ? (object)number : values [j];
			}
			rows.Add (row);
		}
		return rows;
	}
}
