/*
 * Drives the game's scene end to end, one test per feature, through the helpers of Launch. Each
 * test starts with Start, Ready or Round, then clicks, touches or waits a set number of seconds.
 * It then checks the prefs file, which objects are on screen, their sprites and transforms, and
 * how often a line appears in the captured console output. Start resets every mutable static but
 * keeps the same prefs file, so calling it twice in one test acts as a second launch that reads
 * back what the first one saved.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>A short test for each thing the game offers, through the example's scene and its commands.</summary>
public class JobTests : Launch
{
	[Fact]
	public void Launch_FirstSavesDefaultsAndShowsMenu_NextShowsPanel()
	{
		// The prefs file does not exist yet, so this launch writes the defaults and timesOpened
		// becomes 1.
		Start();
		Assert.Equal(1, SaveManager.timesOpened);
		Assert.Contains("Times Opened=1", Saved());
		Assert.Contains("AudioEnabled=1", Saved());
		Assert.True(Shows("MainPlayButton"));
		Assert.False(Shows("Website"));
		// Each service line must appear exactly once, so a single launch must not repeat the menu
		// music, the connections, the ad start or the sign-in.
		foreach (string said in new[] { "sound: menuMusic", "game services: connect", "ads: started", "store: connect", "sign-in: asked" })
		{
			Assert.Equal(1, Said(said));
		}

		// The second Start reads timesOpened back as 1 and raises it to 2. From the second launch
		// on, the promotion panel shows in place of the play button.
		Start();
		Assert.Equal(2, SaveManager.timesOpened);
		Assert.True(Shows("Website"));
		Assert.False(Shows("MainPlayButton"));
	}

	[Fact]
	public void CrossPromotion_OpensThePageOfEachBannerShown_CloseSlidesMenuIn()
	{
		Start();
		Start();
		// The 2.1 s wait passes the touch lock. Before that, clicks on the banner would be
		// ignored.
		game.Wait(2.1f);
		HashSet<string> pages = new HashSet<string>();
		// Each pass expects banner0, banner1 and banner2 in turn, each shown 3 s apart. Forget
		// clears the output before each click, so each regex sees only that click's URL.
		for (int banner = 0; banner < 3; banner++)
		{
			Assert.Equal("banner" + banner, SpriteOf("Website"));
			Forget();
			game.Click("Website");
			pages.Add(Regex.Match(output.ToString(), "open URL: https://play.google.com/store/apps/details\\?id=\\S+").Value);
			game.Wait(3);
		}
		Assert.Equal(3, pages.Count);
		Assert.DoesNotContain("", pages);

		// Closing the panel hides the GIF sequence and, within half a second, slides the main menu
		// back to y 0 with the play button showing.
		game.Click("closeOtherLORSADEX");
		game.Wait(0.5f);
		Assert.False(GifSequence.visible);
		Assert.False(Shows("Website"));
		Assert.True(Shows("MainPlayButton"));
		Assert.Equal(0, game.mainMenu.transform.localPosition.y);
	}

	[Fact]
	public void Options_SlideInShowingSavedState_AndBackByButtonEscapeOrBack()
	{
		Ready();
		// Changing musicEnabled only in memory shows that the options menu draws its switch
		// sprites from SaveManager's current values.
		SaveManager.musicEnabled = 0;
		game.Click("Options");
		game.Wait(1);
		Assert.Equal(0, game.optionsMenu.transform.localPosition.y);
		// The two menus slide past each other. Options lands at y 0 while the main menu moves to
		// -10 and is deactivated; going back parks Options at 10 and returns the main menu to 0.
		Assert.Equal(-10, game.mainMenu.transform.localPosition.y);
		Assert.False(game.mainMenu.activeSelf);
		Assert.Equal("AudioEnabler", SpriteOf("AudioEnabler"));
		Assert.Equal("MusicDisabled", SpriteOf("MusicEnabler"));
		Assert.True(Shows("NoAds"));
		Assert.False(Shows("NoAdsThanks"));

		game.Click("BackOptions");
		game.Wait(1);
		Assert.False(game.optionsMenu.activeSelf);
		Assert.Equal(10, game.optionsMenu.transform.localPosition.y);
		Assert.Equal(0, game.mainMenu.transform.localPosition.y);

		game.Click("Options");
		game.Wait(1);
		// game.Back must close the options menu just as the BackOptions button does.
		game.Back();
		game.Wait(1);
		Assert.False(game.optionsMenu.activeSelf);
		Assert.True(Shows("MainPlayButton"));

		// The Google+ panel is opened by another script of the game.
		game.googlePlus.SetActive(true);
		// With the panel open and a question pending, clicking Back closes the panel, clears
		// questionOpen and leaves the main menu showing.
		GUIManager.questionOpen = true;
		game.Click("Back");
		Assert.False(game.googlePlus.activeSelf);
		Assert.False(GUIManager.questionOpen);
		Assert.True(Shows("MainPlayButton"));
	}

	[Fact]
	public void SoundSwitch_FlipsSavesStopsEffects_ClickOnlyWhenSwitchingOn()
	{
		Ready();
		game.Click("Options");
		game.Wait(1);
		// A bing is started first, so switching sound off can be seen to stop effects that are
		// already playing. Forget then keeps only the switch clicks' sound lines.
		game.audio.PlayBing();
		Forget();
		game.Click("AudioEnabler");
		Assert.Equal(0, SaveManager.audioEnabled);
		Assert.Contains("AudioEnabled=0", Saved());
		Assert.False(game.audio.BingPlayer1.isPlaying);
		Assert.Equal("AudioDisabled", SpriteOf("AudioEnabler"));
		// No click sound plays on switching off, because audio is already disabled by then.
		// Switching back on plays exactly one click.
		Assert.Equal(0, Said("sound: menuClickClip"));

		game.Click("AudioEnabler");
		Assert.Contains("AudioEnabled=1", Saved());
		Assert.Equal("AudioEnabler", SpriteOf("AudioEnabler"));
		Assert.Equal(1, Said("sound: menuClickClip"));
	}

	[Fact]
	public void MusicSwitch_FlipsSavesStopsMusic_RoundStaysSilent()
	{
		Ready();
		// Setting gamesPlayed to 1 skips the tutorial, so the play button leads straight into a
		// round.
		SaveManager.gamesPlayed = 1;
		game.Click("Options");
		game.Wait(1);
		game.Click("MusicEnabler");
		Assert.Equal(0, SaveManager.musicEnabled);
		Assert.Contains("MusicEnabled=0", Saved());
		Assert.False(game.audio.musicPlayer.isPlaying);
		Assert.Equal("MusicDisabled", SpriteOf("MusicEnabler"));

		game.Click("BackOptions");
		game.Wait(1);
		game.Click("MainPlayButton");
		game.Wait(1.5f);
		Assert.True(Gameplay.gameOn);
		// Calling CycleMusic1 directly shows that, while music is disabled, the round's music
		// neither starts nor logs a line.
		game.audio.CycleMusic1();
		Assert.False(game.audio.GameMusicPlayer.isPlaying);
		Assert.Equal(0, Said("sound: music1"));
	}

	[Fact]
	public void Play_FirstTimeOpensTutorial_OtherwiseGlobeThenRoundWithBanner()
	{
		Ready();
		game.Click("MainPlayButton");
		Assert.True(game.tutorial.activeSelf);
		Assert.False(game.mainMenu.activeSelf);

		// Deleting the prefs makes the second Ready a fresh install again. The only difference
		// from the first launch is the gamesPlayed value set next.
		File.Delete(prefs);
		Ready();
		SaveManager.gamesPlayed = 1;
		game.Click("MainPlayButton");
		game.Frame();
		// The globe rises and stays below scale 0.3 during the intro. By 1.5 s in total, the
		// destroyed globe compares false and exactly one player sits at y 0.
		GameObject globe = game.OnScreen("Globe(Clone)");
		float rise = globe.transform.position.y;
		game.Wait(0.5f);
		Assert.True(globe.transform.position.y > rise);
		Assert.True(globe.transform.localScale.x < .3f);
		Assert.False(Shows("Player(Clone)"));
		game.Wait(1);
		Assert.False(globe);
		Assert.Equal(1, Count("Player(Clone)"));
		Assert.Equal(0f, game.OnScreen("Player(Clone)").transform.position.y);
		Assert.True(game.gameGUI.activeSelf);
		Assert.False(game.mainMenu.activeSelf);
		Assert.True(Gameplay.gameOn);
		Assert.True(game.audio.GameMusicPlayer.isPlaying);
		// Exactly one banner line appears, and it is numbered 1 for this launch's first round.
		Assert.Equal(1, Said("ads: banner 1 shown"));
	}

	[Fact]
	public void Tutorial_HintFlips_TouchStartsPractice_GoStartsRound()
	{
		Ready();
		game.Click("MainPlayButton");
		game.Frame();
		// The touch hint swaps its sprite every second, and no enemy exists until the first touch.
		Assert.Equal("touchHint0", SpriteOf("TouchHint"));
		game.Wait(1);
		Assert.Equal("touchHint1", SpriteOf("TouchHint"));
		game.Wait(1);
		Assert.Equal("touchHint0", SpriteOf("TouchHint"));
		game.Wait(1);
		Assert.Equal(0, Count("Enemy1(Clone)"));

		// The touch sets hasTouched and spawns one practice enemy. The text changes between 3.9
		// and 4.1 s after the touch, a second enemy exists by 5.1 s, and Go appears between 9.8
		// and 10.1 s.
		game.Touch();
		Assert.True(Instruct.hasTouched);
		Assert.Equal(1, Count("Enemy1(Clone)"));
		game.Wait(3.9f);
		Assert.Equal("touch to move planet", game.OnScreen("InstructText").GetComponent<TextMesh>().text);
		game.Wait(0.2f);
		Assert.Equal("avoid all obstacles", game.OnScreen("InstructText").GetComponent<TextMesh>().text);
		game.Wait(1);
		Assert.Equal(2, Count("Enemy1(Clone)"));
		game.Wait(4.7f);
		Assert.False(Shows("GoButton"));
		game.Wait(0.3f);
		Assert.True(Shows("GoButton"));

		game.Click("GoButton");
		game.Frame();
		Assert.False(game.tutorial.activeSelf);
		Assert.True(Gameplay.gameOn);
		Assert.Equal(1, Count("Player(Clone)"));
		Assert.Equal(0, game.OnScreen("Player(Clone)").transform.position.y);
	}

	[Fact]
	public void Round_ScoresByZone_EndsOnCollision_ReplayStartsNext()
	{
		Round();
		// Zone 1 scores one point per second, so 1.05 s shows "1". Zone 4 alone then adds one more
		// point in 4 s, for a score of 2.
		Gameplay.pointZone1 = true;
		game.Wait(1.05f);
		Assert.Equal("1", game.OnScreen("Score").GetComponent<TextMesh>().text);
		Gameplay.pointZone1 = false;
		Gameplay.pointZone4 = true;
		game.Wait(4);
		Assert.Equal(2, Gameplay.playerScore);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Timer"));

		// A collision ends the round within a frame: the Timer-tagged enemies go and the best
		// score is saved. Games Played becomes 2, the 1 set by Round plus this end, and the score
		// is submitted once.
		Gameplay.collided = true;
		game.Frame();
		Assert.Empty(GameObject.FindGameObjectsWithTag("Timer"));
		Assert.Contains("bestScore=2", Saved());
		Assert.Contains("Games Played=2", Saved());
		Assert.Equal(1, Said("game services: score 2 submitted to \"Highest Scores\""));
		// Music slows to a pitch below 1 and then stops. Between 0.8 and 1.2 s after the end, Go
		// and BackFromGame appear and the black hole's scale is back at .525.
		game.Wait(0.8f);
		Assert.True(game.audio.GameMusicPlayer.pitch < 1);
		Assert.False(Shows("GoButton"));
		game.Wait(0.4f);
		Assert.False(game.audio.GameMusicPlayer.isPlaying);
		Assert.Equal(.525f, game.blackHole.transform.localScale.x);
		Assert.True(Shows("GoButton"));
		Assert.True(Shows("BackFromGame"));
		Assert.Equal("2", game.OnScreen("HighScore").GetComponent<TextMesh>().text);

		game.Click("GoButton");
		Assert.True(Gameplay.gameOn);
		Assert.Equal(0, Gameplay.playerScore);
		Assert.False(Shows("GoButton"));

		// A replay pressed as soon as it shows, while the banner is still up, takes that banner away.
		game.Wait(1);
		Gameplay.collided = true;
		game.Wait(1.04f);
		// No removal is logged at the round's end, so the banner is removed by the click on Go
		// itself.
		Assert.Equal(0, Said("ads: banner 2 removed"));
		game.Click("GoButton");
		Assert.Equal(1, Said("ads: banner 2 removed"));
	}

	[Fact]
	public void BackFromRound_ByButtonOrEscapeOnceOver_ShowsMenuAndRemovesBanner()
	{
		Round();
		// Back is ignored while a round runs.
		game.Back();
		Assert.True(Gameplay.gameOn);
		Assert.True(game.gameGUI.activeSelf);

		Gameplay.collided = true;
		game.Wait(1.2f);
		game.Click("BackFromGame");
		game.Frame();
		Assert.True(Shows("MainPlayButton"));
		Assert.False(game.gameGUI.activeSelf);
		Assert.Equal(1, Said("ads: banner 1 removed"));

		// This second round's end is left by game.Back after only 0.5 s, before Go shows, and that
		// still removes banner 2.
		game.Click("MainPlayButton");
		game.Wait(1.5f);
		Gameplay.collided = true;
		game.Wait(0.5f);
		game.Back();
		game.Frame();
		Assert.True(Shows("MainPlayButton"));
		Assert.False(game.gameGUI.activeSelf);
		Assert.Equal(1, Said("ads: banner 2 removed"));
	}

	[Fact]
	public void LeaderboardsAndAchievements_ShowTheServiceScreens()
	{
		Ready();
		game.Click("LeaderBoards");
		game.Click("Achievements");
		Assert.Equal(1, Said("game services: leaderboards shown"));
		Assert.Equal(1, Said("game services: achievements shown"));
	}

	[Fact]
	public void Rate_OpensStorePageAndSavesRated()
	{
		Ready();
		game.Click("RateThisApp");
		// The store link carries an app id after id=, so only the prefix is counted.
		Assert.Equal(1, Said("open URL: market://details?id="));
		Assert.Contains("RatedAlready=1", Saved());
	}

	[Fact]
	public void RemoveAds_AskedButUnpaid_ThanksOnceBought()
	{
		Ready();
		game.Click("Options");
		game.Wait(1);
		game.Click("NoAds");
		game.Click("Restore");
		Assert.Equal(1, Said("store: purchase of \"removeads\" asked"));
		Assert.Equal(1, Said("store: restore asked"));
		Assert.True(Shows("NoAds"));
		Assert.False(Shows("NoAdsThanks"));

		// Once the product is marked purchased, a restore swaps NoAds for NoAdsThanks. The next
		// round then logs no banner line at all, and Said counts any line starting with "ads:
		// banner".
		UM_InAppPurchaseManager.Client.MarkPurchased("removeads");
		game.Click("Restore");
		Assert.False(Shows("NoAds"));
		Assert.True(Shows("NoAdsThanks"));
		game.Click("BackOptions");
		game.Wait(1);
		SaveManager.gamesPlayed = 1;
		game.Click("MainPlayButton");
		game.Wait(1.5f);
		Assert.True(Gameplay.gameOn);
		Assert.Equal(0, Said("ads: banner"));
	}

	[Fact]
	public void Links_OpenTheirPages_TweetCarriesEscapedBestScore()
	{
		Ready();
		// The tweet text is form-encoded: spaces become +, # becomes %23 and @ becomes %40, with
		// the best score of 12 in plain digits.
		SaveManager.bestScore = 12;
		game.Click("TweetScore");
		Assert.Equal(1, Said("open URL: http://twitter.com/intent/tweet?text=My+best+"));
		Assert.Equal(1, Said("+score+is+12.+A+%23free+game+by+%40"));
		game.Click("Options");
		game.Wait(1);
		Forget();
		game.Click("Twitter");
		game.Click("Website1");
		game.Click("MusicBy");
		Assert.Equal(1, Said("open URL: http://twitter.com/"));
		Assert.Equal(1, Said("open URL: http://play.google.com/store/apps/developer?id="));
		Assert.Equal(1, Said("open URL: http://sampleswap.org/"));
	}

	[Fact]
	public void Quit_EscapeOnMainMenuOnceUnlocked()
	{
		Start();
		// Escape on the main menu does nothing during the first 2 s and requests a quit once 2.1 s
		// have passed.
		game.Back();
		Assert.False(Application.quitRequested);
		game.Wait(2.1f);
		game.Back();
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void Input_PressGrowsReleaseOrDragOffFires_LockedOrUntaggedDoNothing()
	{
		// Start alone leaves the touch lock on, so the Options click at 1 s does nothing. The
		// further 1.1 s passes the lock.
		Start();
		game.Click("Options");
		game.Wait(1);
		Assert.False(game.optionsMenu.activeSelf);
		game.Wait(1.1f);

		GameObject options = game.OnScreen("Options");
		// Began over a tagged button scales it to 1.015. Ended over the same button restores scale
		// 1 and fires it on the next frame.
		game.Deliver(game.ScreenPoint(options), TouchPhase.Began);
		Assert.Equal(1.015f, options.transform.localScale.x);
		game.Deliver(game.ScreenPoint(options), TouchPhase.Ended);
		game.Frame();
		Assert.Equal(1f, options.transform.localScale.x);
		Assert.True(game.optionsMenu.activeSelf);

		game.Click("BackOptions");
		game.Wait(1);
		game.Deliver(game.ScreenPoint(options), TouchPhase.Began);
		// Dragging off the button to a far point resets its scale and still opens the menu.
		game.Deliver(new Vector3(540, 1700, 0), TouchPhase.Moved);
		game.Frame();
		Assert.Equal(1f, options.transform.localScale.x);
		Assert.True(game.optionsMenu.activeSelf);

		game.Click("BackOptions");
		game.Wait(1);
		// Once untagged, the button neither grows on Began nor fires on Ended.
		options.tag = "Untagged";
		game.Deliver(game.ScreenPoint(options), TouchPhase.Began);
		Assert.Equal(1f, options.transform.localScale.x);
		game.Deliver(game.ScreenPoint(options), TouchPhase.Ended);
		Assert.False(game.optionsMenu.activeSelf);

		File.Delete(prefs);
		// Ready(true) launches with touch input on fresh prefs, and there the Options click opens
		// the menu within one frame.
		Ready(true);
		game.Click("Options");
		game.Frame();
		Assert.True(game.optionsMenu.activeSelf);
	}

	[Fact]
	public void ScreenFit_AspectPicksScale_UnknownStretchesByHalf()
	{
		// At 9:16 the scale is 1 and Options sits at x -2. At 3:4 both are multiplied by 0.75 /
		// 0.5625 ≈ 1.333.
		Start(aspect: 9f / 16f);
		Assert.Equal(1f, game.background.transform.localScale.x);
		Assert.Equal(-2f, game.OnScreen("Options").transform.position.x);

		File.Delete(prefs);
		Start(aspect: 3f / 4f);
		Assert.Equal(0.75f / (9f / 16f), game.background.transform.localScale.x);
		Assert.Equal(-2f * 0.75f / (9f / 16f), game.OnScreen("Options").transform.position.x);
		Assert.Equal(0, Said("Aspect Ratio not found"));

		// An aspect of 1 matches no known ratio: it logs "Aspect Ratio not found" once and
		// stretches the background to 1.5.
		Start(aspect: 1f);
		Assert.Equal(1, Said("Aspect Ratio not found"));
		Assert.Equal(1.5f, game.background.transform.localScale.x);
	}

	/// <summary>
	/// Calls every effect and the round's music once, so each sound line can be counted in the test
	/// below.
	/// </summary>
	static void PlayEachOnce(AudioManager audio)
	{
		audio.PlayBing();
		audio.PlayBong();
		audio.PlayEnemyExplode();
		audio.PlaySuckedIn();
		audio.PlayShrinkPop();
		audio.PlayWhoosh();
		audio.PlayReverse();
		audio.PlayFail();
		audio.PlayExpand();
		audio.PlayContract();
		audio.CycleMusic1();
	}

	[Fact]
	public void SoundEffects_EachPlaysOnItsSource_NoneWhileOff()
	{
		Ready();
		AudioManager audio = game.audio;
		Forget();
		// Two bings take the first two of the three bing sources. PlayEachOnce then plays a third
		// on BingPlayer3, for three bing lines in all.
		audio.PlayBing();
		audio.PlayBing();
		Assert.True(audio.BingPlayer1.isPlaying && audio.BingPlayer2.isPlaying && !audio.BingPlayer3.isPlaying);
		PlayEachOnce(audio);
		Assert.Equal(3, Said("sound: bing"));
		Assert.True(audio.BingPlayer3.isPlaying && audio.BongPlayer1.isPlaying && audio.EnemyExplodePlayer01.isPlaying && audio.SuckedInPlayer01.isPlaying);
		Assert.Equal(1, Said("sound: enemyExplode"));
		foreach (string clip in new[] { "bong", "suckedIn", "shrinkPop", "whoosh", "reverse", "fail", "expand", "contract", "music1" })
		{
			Assert.Equal(1, Said("sound: " + clip));
		}
		// Expand and contract share ExpandContractPlayer, so the later contract clip is the one
		// left loaded.
		Assert.Equal(audio.contract, audio.ExpandContractPlayer.clip);

		// Turning both switches off stops whatever is playing, and afterwards no play call logs a
		// sound line.
		audio.ChangeAudioState();
		audio.ChangeMusicState();
		Assert.False(audio.BingPlayer3.isPlaying || audio.ExpandContractPlayer.isPlaying || audio.GameMusicPlayer.isPlaying);
		Forget();
		PlayEachOnce(audio);
		Assert.Equal(0, Said("sound:"));
	}

	[Fact]
	public void Saving_EveryValueIsReadBackOnNextLaunch()
	{
		// Every saved value is set and saved, and a second Start reads them back. timesOpened
		// comes back as 2 because that launch adds one to the saved 1, and AudioManager picks up
		// the disabled audio and music.
		Start();
		SaveManager.showAd = 3;
		SaveManager.showPromo = 1;
		SaveManager.gamesPlayed = 7;
		SaveManager.totalPoints = 90;
		SaveManager.bestScore = 42;
		SaveManager.ratedAlready = 1;
		SaveManager.gPlusEnabled = 1;
		SaveManager.audioEnabled = 0;
		SaveManager.musicEnabled = 0;
		SaveManager.SaveData();

		Start();
		Assert.Equal(new[] { 3, 1, 2, 7, 90, 42, 1, 1, 0, 0 }, new[] { SaveManager.showAd, SaveManager.showPromo, SaveManager.timesOpened, SaveManager.gamesPlayed, SaveManager.totalPoints, SaveManager.bestScore, SaveManager.ratedAlready, SaveManager.gPlusEnabled, SaveManager.audioEnabled, SaveManager.musicEnabled });
		Assert.False(game.audio.audioEnabled);
		Assert.False(game.audio.musicPlayer.isPlaying);
	}
}
