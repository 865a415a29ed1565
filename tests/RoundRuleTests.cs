/*
 * Checks the round rules by setting Gameplay's static flags directly instead of moving the player,
 * then waiting fixed times: scoring, the end of a round, achievements, enemies, ad pacing and the
 * black hole pulse. Every test but one starts with Round, so a round is already running on fresh
 * prefs with gamesPlayed at 1. EndRoundAndReplay ends a round by collision and starts the next
 * with Go, so saved counters carry across rounds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules a round rests on, steered by Gameplay's flags as the player's scripts would steer it.
/// </summary>
public class RoundRuleTests : Launch
{
	/// <summary>
	/// Go must show within 1.1 s of the collision. A round end that shows an interstitial takes
	/// longer, so the ad pacing test waits for that one itself.
	/// </summary>
	void EndRoundAndReplay()
	{
		Gameplay.collided = true;
		game.Wait(1.1f);
		Assert.True(Shows("GoButton"));
		game.Click("GoButton");
	}

	[Fact]
	public void Score_GrowsByZoneRate_OnlyFirstActiveZoneCounts()
	{
		Round();
		// Expected points after 4.2 s for zones 1 to 4: zone 1 earns 4, zone 4 only 1. Zone 4
		// stays on in every pass, so matching these counts shows only the first active zone
		// scores.
		int[] pointsIn4Seconds = { 4, 3, 2, 1 };
		for (int zone = 1; zone <= 4; zone++)
		{
			Gameplay.pointZone1 = zone == 1;
			Gameplay.pointZone2 = zone == 2;
			Gameplay.pointZone3 = zone == 3;
			Gameplay.pointZone4 = true;
			game.Wait(4.2f);
			Assert.Equal(pointsIn4Seconds[zone - 1], Gameplay.playerScore);
			EndRoundAndReplay();
		}
	}

	[Fact]
	public void RoundEnd_KeepsBestOnlyWhenBeaten_CountsEveryGame_SubmitsBest()
	{
		// The first round reaches 3 points and the second only 1, so the best stays 3. Games
		// Played is 3, the 1 from Round plus two ends, and the best score of 3 is submitted at
		// both ends.
		Round();
		Gameplay.pointZone1 = true;
		game.Wait(3.1f);
		EndRoundAndReplay();
		Gameplay.pointZone1 = true;
		game.Wait(1.1f);
		Gameplay.collided = true;
		game.Frame();
		Assert.Equal(3, SaveManager.bestScore);
		Assert.Contains("bestScore=3", Saved());
		Assert.Contains("Games Played=3", Saved());
		Assert.Equal(2, Said("game services: score 3 submitted to \"Highest Scores\""));
	}

	[Fact]
	public void Achievements_UnlockOnceEachEveryFivePoints()
	{
		// 10.4 s in zone 1 gives 10 points, unlocking the 5- and 10-point achievements once each.
		// Reaching 5 again in the next round does not repeat the unlock.
		Round();
		Gameplay.pointZone1 = true;
		game.Wait(10.4f);
		Assert.Equal(1, Said("achievement \"5 Points!\" unlocked"));
		Assert.Equal(1, Said("achievement \"10 Points!\" unlocked"));
		Assert.Equal(0, Said("15 Points!"));
		EndRoundAndReplay();
		Gameplay.pointZone1 = true;
		game.Wait(5.1f);
		Assert.Equal(1, Said("achievement \"5 Points!\" unlocked"));
	}

	[Fact]
	public void Enemies_SpawnOutsideScreenEdge_KindsWidenWithScore()
	{
		Round();
		// The first enemy starts at y -5. Later ones spawn beyond ±6 vertically or ±6·9/16
		// horizontally, and after 8 s more the kinds may include Enemy2 and Enemy3.
		GameObject first = GameObject.FindGameObjectWithTag("Timer");
		Assert.Equal(-5f, first.transform.position.y);
		Gameplay.pointZone1 = true;
		game.Wait(4.5f);
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Timer");
		Assert.Equal(2, enemies.Length);
		Assert.All(enemies, enemy => Assert.Equal("Enemy1(Clone)", enemy.name));
		Assert.All(enemies.Where(enemy => enemy != first), enemy => Assert.True(Mathf.Abs(enemy.transform.position.x) > 6 * 9f / 16f || Mathf.Abs(enemy.transform.position.y) > 6));
		game.Wait(8);
		Assert.All(GameObject.FindGameObjectsWithTag("Timer"), enemy => Assert.Contains(enemy.name, new[] { "Enemy1(Clone)", "Enemy2(Clone)", "Enemy3(Clone)" }));
	}

	[Fact]
	public void AdPacing_InterstitialAfterFiveRounds_ButtonsWait_CountRestarts()
	{
		// showAd counts finished rounds, and the interstitial is loaded at the fourth end. At the
		// sixth end it shows between 2.4 and 2.6 s and showAd is saved as 0. Go appears by 3.3 s,
		// and the next end counts 1.
		Round();
		for (int round = 1; round <= 5; round++)
		{
			EndRoundAndReplay();
			Assert.Equal(round, SaveManager.showAd);
			Assert.Equal(round >= 4 ? 1 : 0, Said("ads: interstitial loaded"));
		}
		Gameplay.collided = true;
		game.Wait(2.4f);
		Assert.False(Shows("GoButton"));
		Assert.Equal(0, Said("ads: interstitial shown"));
		game.Wait(0.2f);
		Assert.Equal(1, Said("ads: interstitial shown"));
		Assert.Contains("showAd=0", Saved());
		Assert.False(Shows("GoButton"));
		game.Wait(0.7f);
		Assert.True(Shows("GoButton"));
		game.Click("GoButton");
		EndRoundAndReplay();
		Assert.Equal(1, SaveManager.showAd);
		Assert.Equal(1, Said("ads: interstitial shown"));
	}

	[Fact]
	public void AdPacing_NoBannerNorInterstitialOnceAdsBought()
	{
		// With the purchase marked before the first round, showAd stays 0 across seven ends and no
		// ad line is logged.
		Ready();
		UM_InAppPurchaseManager.Client.MarkPurchased("removeads");
		SaveManager.gamesPlayed = 1;
		game.Click("MainPlayButton");
		game.Wait(1.5f);
		for (int round = 1; round <= 7; round++)
		{
			EndRoundAndReplay();
		}
		Assert.Equal(0, SaveManager.showAd);
		Assert.Equal(0, Said("ads: banner"));
		Assert.Equal(0, Said("ads: interstitial"));
	}

	[Fact]
	public void BlackHolePulse_GrowsSlowlyThenShrinksBack()
	{
		Round();
		Transform hole = game.blackHole.transform;
		// The expand flag grows the hole to between .06 and .075 within 1 s and spawns at least
		// six rings. By 3.5 s it is contracting, and by 5.1 s it rests at .045 with the contract
		// flag cleared.
		Gameplay.blackHoleTempExpand = true;
		game.Wait(1);
		Assert.InRange(hole.localScale.x, .06f, .075f);
		Assert.True(Count("Ring(Clone)") >= 6);
		game.Wait(2.5f);
		Assert.True(Gameplay.blackHoleTempContract);
		Assert.InRange(hole.localScale.x, .05f, .1f);
		game.Wait(1.6f);
		Assert.False(Gameplay.blackHoleTempContract);
		Assert.Equal(.045f, hole.localScale.x);
	}
}
