/*
 * Exercises the menu screens by driving Play with named actions: clicks on objects, back presses,
 * frame steps, focus loss and swipes. After each step it checks the resulting StateID and which
 * panels are active. Side effects are read from the same session: AudioSource mute and play flags,
 * the saved profile, queued and sent analytics events, and the quit flag. Persistence is checked
 * by toggling settings, calling Play.Restart and reading them back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact] // Main-menu buttons open their screens, back returns, Exit: No returns, Yes flushes analytics and quits
	public void MainMenuButtonsBackAndExit()
	{
		Play.Start(reminder: "3");
		// Each tuple holds the button clicked, the state it must reach and the panel that must
		// then be shown. Every pass ends with back, so each one starts again from MainMenu.
		foreach (var (b, id, p) in new[] { ("SettingsButton", StateID.Settings, "Setting"), ("StoreButton", StateID.Upgrade, "Upgrade"),
			("ShareButton", StateID.IntentShare, "SharePanel"), ("SpaceCraftSelection", StateID.SpaceSelection, "spaceShipMenu") })
		{
			Play.Do("click MenuSystem " + b);
			Assert.Equal(id, Play.State);
			Assert.True(Play.Active(p) && !Play.Active("MainMenu"));
			Play.Do("back");
			Assert.Equal(StateID.MainMenu, Play.State);
			Assert.True(Play.Active("MainMenu") && !Play.Active(p));
		}
		// Back from the main menu itself opens the Exit confirmation instead of quitting.
		Play.Do("back");
		Assert.Equal(StateID.Exit, Play.State);
		Assert.True(Play.Active("Exit"));
		Play.Do("click MenuSystem ExitNo");
		Assert.Equal(StateID.MainMenu, Play.State);
		Assert.False(Play.Active("Exit") || EngineHost.QuitRequested);
		// After ExitNo, back reopens Exit. The queued event names (the first comma-separated field
		// of each entry) and the count already sent are captured first, so ExitYes can be checked
		// against exactly these.
		Play.Do("back");
		var q = Global.flurryEventList.Select(r => r.Split(',')[0]).ToList();
		int n = AnalyticsService.Events.Count;
		Assert.Equal(2, q.Count);
		Play.Do("click MenuSystem ExitYes");
		// Skip(n) ignores events sent earlier in the session. The names sent on ExitYes must equal
		// the queue in the same order, and the queue must then be empty.
		Assert.Equal(q, AnalyticsService.Events.Skip(n).Select(e => e.Name));
		Assert.Empty(Global.flurryEventList);
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact] // The pause button and focus loss open Pause; resume after 2 s; Settings and Store opened from Pause return to
	       // it (close or back); Home, then the main menu's Settings closes to the main menu and Play starts a fresh run
	public void PauseResumeSubScreensAndHome()
	{
		Play.Start();
		Play.Run();
		Play.Do("click MenuSystem PauseButton");
		Assert.Equal(StateID.Pause, Play.State);
		Assert.True(GameManager.instance.isGamepaused);
		Assert.False(AudioManager.instance.gameMusic.isPlaying || MainPlayer.instance.playerTrail.activeSelf);
		// Still paused after 56 frames but in game after 4 more, so the 2 s resume countdown must
		// finish between frames 57 and 60.
		Play.Do("click MenuSystem ResumeButton", "frames 56");
		Assert.Equal(StateID.Pause, Play.State);
		Play.Do("frames 4");
		Assert.Equal(StateID.InGame, Play.State);
		Assert.True(AudioManager.instance.gameMusic.isPlaying && MainPlayer.instance.playerTrail.activeSelf);
		// Losing focus pauses the game, so Settings here is opened from Pause and CloseScreen must
		// return to Pause.
		Play.Do("focus off", "click MenuSystem SettingsButton", "click MenuSystem CloseScreen");
		Assert.Equal(StateID.Pause, Play.State);
		Play.Do("click MenuSystem StoreButton", "back");
		Assert.Equal(StateID.Pause, Play.State);
		Play.Do("click MenuSystem MainMenuButton", "frames 2", "click MenuSystem SettingsButton", "click MenuSystem CloseScreen");
		Assert.Equal(StateID.MainMenu, Play.State);
		Play.Do("click MenuSystem PlayButton");
		Assert.Equal(StateID.InGame, Play.State);
		// A fresh run shows a score of "0" and puts the player back near z 180 to 185.
		Assert.Equal("0", Play.Get<InGameHud>("MenuSystem").Score.text);
		Assert.InRange(ChildPlayer.instance.transform.position.z, 180f, 185f);
	}

	[Fact] // Sound, effects and controls toggle, mute the AudioSources, are saved and loaded at the next start
	public void SettingsToggleSaveAndLoad()
	{
		Play.Start();
		// One click on each toggle turns sound and effects off and switches controls from touch to
		// tilt.
		Play.Do("click MenuSystem SettingsButton", "click MenuSystem SoundOnOff", "click MenuSystem SfxOnOff", "click MenuSystem TouchOn");
		var am = AudioManager.instance;
		Assert.True(am.menuMusic.mute && am.gameMusic.mute && am.shieldSound.mute);
		Assert.True(Play.Active("SoundToggleOff") && Play.Active("SFXToggleOff") && Play.Active("ControlsTilt"));
		Assert.False(Play.Active("SoundToggleOn") || Play.Active("SFXToggleOn") || Play.Active("ControlsTouch"));
		// After a restart the profile must be reloaded from the saved values, with the mute flags
		// already applied before Settings is opened.
		Play.Restart();
		am = AudioManager.instance;
		var pp = Global.playerProfile;
		Assert.False(pp.isSoundOn || pp.isSfxOn || pp.isTouchOn);
		Assert.True(am.menuMusic.mute && am.gameMusic.mute && am.shieldSound.mute);
		Play.Do("click MenuSystem SettingsButton");
		Assert.True(Play.Active("SoundToggleOff") && Play.Active("SFXToggleOff") && Play.Active("ControlsTilt"));
		Assert.Equal("Accelerometer", pp.controlType);
		// A second click on each toggle flips all three back on and unmutes the sources.
		Play.Do("click MenuSystem SoundOnOff", "click MenuSystem SfxOnOff", "click MenuSystem TouchOn");
		Assert.False(am.menuMusic.mute || am.gameMusic.mute || am.shieldSound.mute);
		Assert.True(pp.isSoundOn && pp.isSfxOn && pp.isTouchOn);
	}

	[Fact] // Rule: back first closes an open pop-up and stays (Upgrade's two, SpaceSelection's), then leaves
	public void BackClosesPopUpBeforeLeaving()
	{
		// Offline, so displayVideoAd shows the noInternet pop-up on top of notEnoughCoins.
		Play.Start(offline: true);
		var up = Play.Get<UpgradeState>("MenuSystem");
		Play.Do("click MenuSystem StoreButton", "click MenuSystem ShieldUpgrade", "click MenuSystem displayVideoAd");
		Assert.True(up.notEnoughCoinsPopUp.activeSelf && up.noInternet.activeSelf);
		// With two pop-ups open, back closes notEnoughCoins first and leaves noInternet open. Only
		// a third back leaves Upgrade.
		Play.Do("back");
		Assert.False(up.notEnoughCoinsPopUp.activeSelf);
		Assert.True(up.noInternet.activeSelf);
		Play.Do("back");
		Assert.False(up.noInternet.activeSelf);
		Assert.Equal(StateID.Upgrade, Play.State);
		// After a swipe and 30 frames, clicking ShipUnlocked shows notEnoughCoins and sets
		// isPopUpActive. The next back must clear both while staying in SpaceSelection.
		Play.Do("back", "click MenuSystem SpaceCraftSelection", "swipe left", "frames 30", "click ShipSelection ShipUnlocked");
		Assert.True(SpaceSelectionState.instance.notEnoughCoins.activeSelf && SpaceSelectionState.instance.isPopUpActive);
		Play.Do("back");
		Assert.False(SpaceSelectionState.instance.notEnoughCoins.activeSelf || SpaceSelectionState.instance.isPopUpActive);
		Assert.Equal(StateID.SpaceSelection, Play.State);
		Play.Do("back");
		Assert.Equal(StateID.MainMenu, Play.State);
	}
}
