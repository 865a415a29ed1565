/*
 * Holds the game's counters and settings in shared static fields and mirrors them to PlayerPrefs
 * under fixed keys. LoadData fills the fields from storage; on a first run with no marker it
 * stores the defaults instead. Callers change the fields, then call SaveData.
 */
using UnityEngine;

public static class SaveManager 
{	
	public static int showAd = 0;
	public static int showPromo = 0;
	public static int timesOpened = 0;
	public static int gamesPlayed = 0;
	public static int totalPoints = 0;
	public static int bestScore = 0;
	public static int ratedAlready = 0;
	public static int gPlusEnabled = 0;
	public static string publicKey = "YOUR_LICENSE_PUBLIC_KEY";
	
	//0 disabled 1 enabled
	public static int audioEnabled = 1;
	public static int musicEnabled = 1;
	
	public static void LoadData()
	{
		// SaveData writes this marker, so its absence means nothing has been stored yet.
		if(!PlayerPrefs.HasKey("FirstTime"))
		{
			SaveData();
		}
		else
		{	
			// Each key must match the one SaveData writes, since GetInt returns 0 for a missing
			// key.
			showPromo = PlayerPrefs.GetInt("showPromo");
			showAd = PlayerPrefs.GetInt("showAd");
			timesOpened = PlayerPrefs.GetInt("Times Opened");
			gamesPlayed = PlayerPrefs.GetInt("Games Played");
			totalPoints = PlayerPrefs.GetInt("Total Points");
			bestScore = PlayerPrefs.GetInt("bestScore");
			ratedAlready = PlayerPrefs.GetInt("RatedAlready");
			audioEnabled = PlayerPrefs.GetInt("AudioEnabled");
			musicEnabled = PlayerPrefs.GetInt("MusicEnabled");
			gPlusEnabled = PlayerPrefs.GetInt("GplusEnabled");
		}
	}
	
	public static void SaveData()
	{
		PlayerPrefs.SetInt("FirstTime", 1);
		PlayerPrefs.SetInt("showPromo", showPromo);
		PlayerPrefs.SetInt("showAd", showAd);
		PlayerPrefs.SetInt("Times Opened", timesOpened);
		PlayerPrefs.SetInt("Games Played", gamesPlayed);
		PlayerPrefs.SetInt("Total Points", totalPoints);
		PlayerPrefs.SetInt("bestScore", bestScore);
		PlayerPrefs.SetInt("RatedAlready", ratedAlready);
		PlayerPrefs.SetInt("AudioEnabled", audioEnabled);
		PlayerPrefs.SetInt("MusicEnabled", musicEnabled);
		PlayerPrefs.SetInt("GplusEnabled", gPlusEnabled);
		
		
		// Writes the values to disk now rather than waiting for the application to quit.
		PlayerPrefs.Save();
	}
}
