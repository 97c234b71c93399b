using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end of a run: its score and the best score, kept and reported to Game Center. Retry starts a fresh run; Home and
/// back go to the main menu as Pause's Home does.
/// </summary>
public class GameOverState : MenuState
{
	public GameObject GameOver;
	public Text scoreText;
	public Text highScoreText;

	void Awake()
	{
		stateID = StateID.GameOver;
	}

	public override void OnEnter()
	{
		int score = GameManager.instance.score;
		if (score > Global.playerProfile.highScore)
		{
			Global.playerProfile.highScore = score;
		}
		Global.playerProfile.SaveProfile();
		GameOver.SetActive(true);
		scoreText.text = score.ToString();
		highScoreText.text = Global.playerProfile.highScore.ToString();
		iosGameCenter.instance.ReportScore(score, iosGameCenter.instance.leaderboardID);
		Global.playerProfile.timeTakenGameOver = Time.time - Global.playerProfile.timeTakenGameQuit;
		FlurryClass.setFlurryEvent(15);
	}

	public override void OnExit()
	{
		GameOver.SetActive(false);
	}

	public override void OnBack()
	{
		MainMenuButton();
	}

	/// <summary>
	/// The game scene is loaded again; the main menu then sends the fresh run through Pause, which resumes it at once.
	/// </summary>
	public void RetryButton()
	{
		Global.playerProfile.isRetryPressed = true;
		Application.LoadLevel("spaceRun");
	}

	public void MainMenuButton()
	{
		GetComponent<PauseState>().MainMenuButton();
	}
}
