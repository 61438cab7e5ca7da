using UnityEngine;

/// <summary>
/// Saved progress and match stats, each kept in PlayerPrefs under its own name. Level and
/// LevelUnlock start at 1, the rest at 0.
/// </summary>
public class Preferences {

	public static readonly Preferences Instance = new Preferences();

	public int Level { get { return PlayerPrefs.GetInt("Level", 1); } set { PlayerPrefs.SetInt("Level", value); } }
	public int LevelUnlock { get { return PlayerPrefs.GetInt("LevelUnlock", 1); } set { PlayerPrefs.SetInt("LevelUnlock", value); } }
	public int RateUs { get { return PlayerPrefs.GetInt("RateUs"); } set { PlayerPrefs.SetInt("RateUs", value); } }
	public int Wins { get { return PlayerPrefs.GetInt("Wins"); } set { PlayerPrefs.SetInt("Wins", value); } }
	public int Loose { get { return PlayerPrefs.GetInt("Loose"); } set { PlayerPrefs.SetInt("Loose", value); } }
	public int Last_Height { get { return PlayerPrefs.GetInt("Last_Height"); } set { PlayerPrefs.SetInt("Last_Height", value); } }
	public int Highest_Height { get { return PlayerPrefs.GetInt("Highest_Height"); } set { PlayerPrefs.SetInt("Highest_Height", value); } }
	public int Life_Height { get { return PlayerPrefs.GetInt("Life_Height"); } set { PlayerPrefs.SetInt("Life_Height", value); } }
}
