/*
 * Loads saved counters from PlayerPrefs and rebuilds achievementCounter from the saved completion
 * flags, since the count itself is never stored. Callers raise a public counter and then call its
 * check method. Every check method funnels into Reached, which records a completion once and
 * saves.
 */
using UnityEngine;

/// <summary>
/// Achievement counters. Each *Achievement method checks its counter against one threshold; the first time it is reached
/// the achievement is recorded, queued for analytics and reported to Game Center. Counters and completions are saved.
/// </summary>
public class Achievements
{
	public int achievementCounter;
	public int headStartCounter;
	public bool isHeadStartUsed;
	public int obstacleAvoidedCounter;
	public int spentCoins;
	public int upgradeCounter;

	// Index + 1 is the achievementId sent with analytics record 25.
	string[] ids = { "score_1000", "obstacles_100", "upgrades_5", "coins_spent_10000", "head_starts_10" };
	/// <summary>
	/// Index order matches ids and the check methods: 0 score, 1 obstacles, 2 upgrades, 3 coins
	/// spent, 4 head starts.
	/// </summary>
	bool[] completed = new bool[5];

	public Achievements()
	{
		headStartCounter = PlayerPrefs.GetInt("achHeadStartCounter");
		obstacleAvoidedCounter = PlayerPrefs.GetInt("achObstacleAvoidedCounter");
		spentCoins = PlayerPrefs.GetInt("achSpentCoins");
		upgradeCounter = PlayerPrefs.GetInt("achUpgradeCounter");
		// For example, saved flags 1,0,1,0,0 give achievementCounter 2.
		for (int i = 0; i < completed.Length; i++)
		{
			completed[i] = PlayerPrefs.GetInt("achCompleted" + i) == 1;
			if (completed[i])
			{
				achievementCounter++;
			}
		}
	}

	public void SaveAchievements()
	{
		PlayerPrefs.SetInt("achHeadStartCounter", headStartCounter);
		PlayerPrefs.SetInt("achObstacleAvoidedCounter", obstacleAvoidedCounter);
		PlayerPrefs.SetInt("achSpentCoins", spentCoins);
		PlayerPrefs.SetInt("achUpgradeCounter", upgradeCounter);
		for (int i = 0; i < completed.Length; i++)
		{
			PlayerPrefs.SetInt("achCompleted" + i, completed[i] ? 1 : 0);
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The score comes from the caller rather than a stored counter, so a run below 1000 leaves
	/// nothing saved.
	/// </summary>
	public void scoreAchievement1(int score)
	{
		Reached(0, score >= 1000);
	}

	public void obstacleAvoidAchievement()
	{
		Reached(1, obstacleAvoidedCounter >= 100);
	}

	public void buyUpgradeAchievement()
	{
		Reached(2, upgradeCounter >= 5);
	}

	public void spentCoinAchievement()
	{
		Reached(3, spentCoins >= 10000);
	}

	public void headStartAchievement()
	{
		Reached(4, headStartCounter >= 10);
	}

	public void displayAchievemet()
	{
		Debug.Log("Achievements completed: " + achievementCounter + " of " + completed.Length);
	}

	void Reached(int achievement, bool thresholdReached)
	{
		// The completed flag makes each achievement report only once; later calls past the
		// threshold return here.
		if (!thresholdReached || completed[achievement])
		{
			return;
		}
		completed[achievement] = true;
		achievementCounter++;
		// This is set before record 25 is queued so that the record carries this achievement's id.
		Global.playerProfile.achievementId = achievement + 1;
		FlurryClass.setFlurryEvent(25);
		iosGameCenter.instance.ReportAchievement(ids[achievement], 100.0);
		SaveAchievements();
	}
}
