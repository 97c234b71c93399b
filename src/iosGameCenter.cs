/*
 * Wraps Unity's Social API for sign-in, leaderboard and achievement display, and score and
 * progress reporting. Start signs in only when a connection is found but loads the leaderboard
 * either way. ProcessLoadedAchievements counts completed achievements into Global.achievements and
 * asks it to display them; the report methods only log the callback result.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class iosGameCenter : MonoBehaviour
{
    static int loginTryCount;
    public static iosGameCenter instance;

    public GameObject GCError;

    public string leaderboardName = "Top Score";
    public string leaderboardID = "top_score1";

    static ILeaderboard m_Leaderboard = null;

    bool gameOver = false;

    void Awake()
    {
        // Each new instance overwrites the static instance, unlike the singletons here that keep
        // the first.
        instance = this;
    }

    void Start()
    {
        if (Global.playerProfile.checkInternetConnection())
        {
            LogIn();
        }

        DoLeaderboard();
    }

    public void LogIn()
    {
        Social.localUser.Authenticate(ProcessAuthentication);
    }

    void Update()
    {
    }

    public void DisplayLeaderboard()
    {
        Social.ShowLeaderboardUI();
        gameOver = true;
    }

    public void DisplayAchievement()
    {
        Social.ShowAchievementsUI();
    }

    void OnGUI()
    {
    }

    void ProcessAuthentication(bool success)
    {
    }

    void ProcessLoadedAchievements(IAchievement[] achievements)
    {


        // The counter resets before counting, so a repeat call gives the current total instead of
        // adding to it.
        Global.achievements.achievementCounter = 0;

        for (int i = 0; i < achievements.Length; i++)
        {

            if (achievements[i].completed == true)
            {
                Global.achievements.achievementCounter++;
            }


        }

        Global.achievements.displayAchievemet();



        // An empty array still reaches displayAchievemet with a counter of zero before this log.
        if (achievements.Length == 0)
        {
            Debug.Log("Error: no achievements found");
        }
        else
            Debug.Log("Got " + achievements.Length + " achievements");
    }


    public void ReportAchievement(string achievementId, double progress)
    {

        Social.ReportProgress(achievementId, progress, (result) =>
        {
            if (result)
                Debug.Log(string.Format("Successfully reported achievement {0}", achievementId));
            else
                Debug.Log(string.Format("Failed to report achievement {0}", achievementId));
        }
        );




    }

    public void ReportScore(long score, string leaderboardID)
    {
        Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardID);
        // The score goes to the leaderboardID parameter, which hides the field of the same name.
        Social.ReportScore(score, leaderboardID, success =>
        {
            Debug.Log(success ? "Reported score to leaderboard successfully" : "Failed to report score");
        }
        );
    }

    void DoLeaderboard()
    {
        // The leaderboard object is static, so DidLoadLeaderboard reads the one most recently
        // created.
        m_Leaderboard = Social.CreateLeaderboard();
        m_Leaderboard.id = leaderboardID;
        m_Leaderboard.LoadScores(result => DidLoadLeaderboard(result));
    }

    void DidLoadLeaderboard(bool result)
    {
        Debug.Log("Received " + m_Leaderboard.scores.Length + " scores");

        foreach (IScore score in m_Leaderboard.scores)
        {
            Debug.Log(score);
        }
    }
}
