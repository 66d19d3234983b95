// Stand-in for I2 Localization: ScriptLocalization.Get reads the term from the terms file that
// ships with the game (Resources/Localization.txt, a term and its text on each line, tab between).
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
	public static class ScriptLocalization
	{
		static Dictionary<string, string> terms;

		public static string Get(string term)
		{
			if (terms == null)
			{
				terms = new Dictionary<string, string>();
				TextAsset file = Resources.Load<TextAsset>("Localization");
				foreach (string line in file.text.Split('\n'))
				{
					string[] parts = line.TrimEnd('\r').Split('\t');
					if (parts.Length == 2) terms[parts[0]] = parts[1];
				}
			}
			return terms.TryGetValue(term, out string text) ? text : "";
		}
	}
}
