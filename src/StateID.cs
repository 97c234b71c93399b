using UnityEngine;

/// <summary>
/// Menu and gameplay screen states.
/// </summary>
public enum StateID
{
    /// <summary>
    /// Used as the "no state" return value and must stay first so it equals 0.
    /// </summary>
    NullStateID,  //Use for checking return state
    MainMenu,
    Upgrade,
    IntentShare,
    Settings,
    Leaderboard,
    Achievement,
    SpaceSelection,
    Pause,
    InGame,
    GameOver,
    Revive,
    Exit,

}
