/*
 * Each test joins its commands with "; ", which Play turns into the host's input lines. Play
 * captures all console output and cuts it before each line that starts with "scene ", the first
 * line of a show report, so shows[n] holds the n-th report and everything printed up to the next
 * one. Assertions look for exact lines in that report, or for the host's "Scene loaded" and
 * "Sound" lines, or for the stubs' printed ad and URL calls. After Play returns, the engine is
 * left as the last command left it, so a test can inspect it directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test plays the game through the example host as a player would, and checks what the player
/// would see. The engine is static, so the tests share one class and run one at a time, and each
/// Host.Run starts from a fresh engine.
/// </summary>
public class GameTests {
	/// <summary>
	/// Loads level 2, waits until the task prompt has paused the game, and clicks its patch so play
	/// resumes; level 2's target is 2 + 2 = 4 kills.
	/// </summary>
	const string StartLevel2 = "level Level2; wait 1.1; click TaskPatch; ";
	/// <summary>
	/// Level 2 builds five enemies for a target of four. The closing wait lets the kills be
	/// counted, since TouchingATargetKillsItForAHundredPoints sees the count and level score only
	/// after 0.2 s.
	/// </summary>
	const string KillAll2 = "enter Enemy1; enter Enemy2; enter Enemy3; enter Enemy4; wait 0.2; ";

	/// <summary>The output split at each show: [0] is what came before the first one.</summary>
	static string[] Play(string commands) {
		// Console output is redirected here and never restored; each Play sets its own writer.
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		// A command's own text cannot contain "; ", because each such pair becomes a line break.
		Host.Run(new StringReader(commands.Replace("; ", "\n")));
		// The lookahead keeps "scene " at the start of each piece, and the "Scene loaded" lines do
		// not split because they begin with a capital S.
		return Regex.Split(output.ToString(), "^(?=scene )", RegexOptions.Multiline);
	}

	static string Repeat(string commands, int times) { return string.Concat(Enumerable.Repeat(commands, times)); }

	/// <summary>
	/// Counts whole lines equal to the given text, so a sound or ad call printed twice counts as 2.
	/// </summary>
	static int Count(string output, string line) { return output.Split('\n').Count(l => l == line); }

	[Fact]
	public void TheTaskPromptPausesTheLevelUntilAClickOnThePatch() {
		string[] shows = Play("level Level2; wait 1.5; show; click TaskPatch; show");
		// By 1.5 s in, the prompt has set timeScale to 0.
		Assert.Contains("timeScale 0\n", shows[1]);
		Assert.Contains("text TaskText: TASK : Kill 4 people\n", shows[1]);
		Assert.Contains("timeScale 1\n", shows[2]);
		Assert.DoesNotContain("texture TaskPatch", shows[2]);
	}

	[Fact]
	public void LevelOneShowsTheHelpAfterTwoSecondsUntilItsOkButton() {
		string[] shows = Play("level Level1; wait 1.5; show; wait 1; show; click HelpOk; show");
		Assert.Contains("timeScale 1\n", shows[1]);
		Assert.DoesNotContain("texture HelpPop", shows[1]);
		Assert.Contains("timeScale 0\n", shows[2]);
		Assert.Contains("texture HelpPop", shows[2]);
		Assert.Contains("timeScale 1\n", shows[3]);
		Assert.DoesNotContain("texture HelpPop", shows[3]);
	}

	[Fact]
	public void AClickOnTheTaskPatchWhileTheGameRunsDoesNothing() {
		string[] shows = Play("level Level2; click TaskPatch; wait 1.5; show");
		Assert.Contains("timeScale 0\n", shows[1]);
		Assert.Contains("texture TaskPatch", shows[1]);
	}

	[Fact]
	public void TheArrowsSwimTheSharkAlongItsHeadingAndTurnIt() {
		// Each "wait 1" runs Math.Round(1 / 0.02) = 50 frames of 0.02 s.
		string[] shows = Play(StartLevel2 + "rest Water; hold UpArrow; wait 1; show; release UpArrow; hold RightArrow; wait 1; show");
		Assert.Contains("shark at 0, 0, 12.8 heading 0 clip Quick Swim\n", shows[1]);
		// Holding right for a second turns the heading to 40 degrees; with the up arrow released,
		// z stays at 12.8.
		Assert.Contains("shark at 0, 0, 12.8 heading 40 clip", shows[2]);
	}

	[Fact]
	public void OutOfTheWaterTheSharkSwimsSlowerOnGroundThanAtTheSurface() {
		string[] shows = Play(StartLevel2 + "rest Ground; stay water_plane_top; hold UpArrow; wait 1; show; leave water_plane_top; wait 1; show");
		Assert.Contains("shark at 0, 0, 9.86 heading", shows[1]);
		// The second second, outside the surface trigger, adds only 17.26 − 9.86 = 7.4 to z.
		Assert.Contains("shark at 0, 0, 17.26 heading", shows[2]);
	}

	[Fact]
	public void SpaceJumpsWithASoundAndLift() {
		string[] shows = Play(StartLevel2 + "press Space; show");
		Assert.Contains("Sound: SHARK JUMP\n", shows[0]);
		// "press" holds Space for one frame only.
		Assert.Contains("shark at 0, 2.4, 1.28 heading 0 clip Jump\n", shows[1]);
	}

	[Fact]
	public void AJumpBlocksTheNextForTwoSecondsAndATouchWhilePausedDoesNotJump() {
		// The tap while the prompt is up makes no jump. Of the later tap and three presses, only
		// the tap and the last press jump: the press about 1.94 s after the tap still falls within
		// the two-second block.
		string[] shows = Play("level Level2; wait 1.1; tap AttackButn; show; click TaskPatch; tap AttackButn; press Space; wait 1.9; press Space; wait 0.2; press Space");
		Assert.DoesNotContain("SHARK JUMP", shows[0]);
		Assert.Equal(2, Count(shows[1], "Sound: SHARK JUMP"));
	}

	[Fact]
	public void AHitBallPopsItsScoreIntoTheLevelScoreAndThePopFades() {
		string[] shows = Play(StartLevel2 + "hit Ball; show; wait 1.9; show");
		string score = Regex.Match(shows[1], @"text ScorePop: \+(\d+)\n").Groups[1].Value;
		Assert.Contains(score, new[] { "10", "20", "30" });
		Assert.Contains("pref LevelScore = " + score + "\n", shows[1]);
		Assert.Contains("text ScoreHUD: " + score + "\n", shows[1]);
		Assert.Contains("text ScorePop: \n", shows[2]);
	}

	[Fact]
	public void AnObjectScoresOnlyOnce() {
		// "hit" with no name sends OnCollisionEnter again with the same Objects object.
		string[] shows = Play(StartLevel2 + "hit Objects; show; hit; show");
		string score = Regex.Match(shows[1], @"pref LevelScore = \d+\n").Value;
		Assert.NotEqual("pref LevelScore = 0\n", score);
		Assert.Contains(score, shows[2]);
	}

	[Fact]
	public void EachBulletTakesTenHealthAndTheLevelFailsAtZero() {
		string[] shows = Play(StartLevel2 + "hit Bullet; show; " + Repeat("hit Bullet; ", 8) + "show; hit Bullet; show");
		// 384 and 736 are HealthBarFill's placement at 0.3 and 0.92 of the 1280 by 800 screen.
		// After nine bullets the level is still running, and the tenth loads LevelFail.
		Assert.Contains("texture HealthBarFill at 384, 736 size 190.8 x 46\n", shows[1]);
		Assert.StartsWith("scene Level2", shows[2]);
		Assert.StartsWith("scene LevelFail", shows[3]);
	}

	[Fact]
	public void BulletsDoNotFailALevelWhoseTargetIsMet() {
		// Joining the pieces gives back the whole output.
		string output = string.Concat(Play(StartLevel2 + KillAll2 + Repeat("hit Bullet; ", 10) + "wait 1.5"));
		Assert.DoesNotContain("Scene loaded: LevelFail", output);
		Assert.Contains("Scene loaded: LevelComplete", output);
	}

	[Fact]
	public void ALevelStillCompletesAfterAnEarlierOneFailed() {
		// The failed run leaves TimeManager.LevelFailed true, and this level can only complete
		// because its TimeManager clears the flag when the level starts.
		string output = string.Concat(Play(StartLevel2 + Repeat("hit Bullet; ", 10) + StartLevel2 + KillAll2 + "wait 1.5"));
		Assert.Contains("Scene loaded: LevelComplete", output);
	}

	[Fact]
	public void TouchingATargetKillsItForAHundredPoints() {
		string[] shows = Play(StartLevel2 + "enter Enemy1; show; wait 0.2; show; enter Enemy1");
		Assert.Contains("Sound: GuyScream\n", shows[0]);
		Assert.Contains("text ScorePop: +100\n", shows[1]);
		Assert.Contains("pref LevelScore = 100\n", shows[2]);
		Assert.Contains("text CounterText: 1/4\n", shows[2]);
		// A killed enemy is gone, so entering it again prints the host's missing-object line.
		Assert.Contains("No Enemy1 in the scene\n", shows[2]);
	}

	[Fact]
	public void MeetingTheTargetHidesTheHealthBarThenUnlocksTheNextLevel() {
		string[] shows = Play(StartLevel2 + KillAll2 + "show; wait 1; show");
		Assert.Contains("Sound: Congrats\n", shows[0]);
		Assert.Contains("text CounterText: 4/4\n", shows[1]);
		Assert.DoesNotContain("HealthBarFill", shows[1]);
		Assert.StartsWith("scene LevelComplete", shows[2]);
		// Completing level 2 unlocks level 3.
		Assert.Contains("pref LevelsUnlocked = 3\n", shows[2]);
		shows = Play(StartLevel2 + KillAll2 + "click NextButton; show");
		Assert.StartsWith("scene LevelComplete", shows[1]);
		Assert.Contains("pref LevelsUnlocked = 3\n", shows[1]);
	}

	[Fact]
	public void TheLevelCompleteScreenAddsLevelScoreAndBonusToTheTotal() {
		string[] shows = Play(StartLevel2 + KillAll2 + "wait 2; show; click Share; click MGames; click Replay");
		int bonus = int.Parse(Regex.Match(shows[1], @"text BonusScore: Bonus +: (\d+)\n").Groups[1].Value);
		Assert.Contains(bonus, new[] { 80, 100 });
		Assert.Contains("text ScoreText: Level Score  : 400\n", shows[1]);
		// The total is the level score of 4 · 100 = 400 plus the bonus.
		Assert.Contains("text TotalScore: Total Score   : " + (400 + bonus) + "\n", shows[1]);
		Assert.Contains("texture Board at 256, 160 size 844 x 433\n", shows[1]);
		Assert.Contains("Ads: Share\n", shows[1]);
		Assert.Contains("URL opened: market://", shows[1]);
		Assert.Contains("Scene loaded: Level2\n", shows[1]);
	}

	[Fact]
	public void TheAdComesOnlyAfterSixtySecondsOfPlay() {
		// The first run is far under 60 s of play, so no ad shows. In the second run, the 60 s
		// wait pushes the timer, which survives scene loads, past 60 for one ad, and that ad
		// resets it, so loading LevelComplete again at once shows none.
		string[] shows = Play(StartLevel2 + KillAll2 + "wait 2; show; " + StartLevel2 + "wait 60; " + KillAll2 + "wait 2; show; level LevelComplete; wait 1");
		Assert.DoesNotContain("ShowAppodeal", shows[0]);
		Assert.Equal(1, Count(shows[1], "Ads: ShowAppodeal"));
		Assert.DoesNotContain("ShowAppodeal", shows[2]);
	}

	[Fact]
	public void LevelFifteenLeadsToGameWinAndTheUnlockedLevelNeverGoesDown() {
		// Level 15 has a target of 15 + 2 = 17.
		string kills = string.Concat(Enumerable.Range(1, 17).Select(i => "enter Enemy" + i + "; "));
		string[] shows = Play("level Level15; wait 1.1; click TaskPatch; " + kills + "wait 1.5; show; " + StartLevel2 + KillAll2 + "wait 1.5; show");
		Assert.StartsWith("scene GameWin", shows[1]);
		Assert.Contains("pref LevelsUnlocked = 16\n", shows[1]);
		Assert.StartsWith("scene LevelComplete", shows[2]);
		// Completing level 2 afterwards leaves the value at 16, not 3.
		Assert.Contains("pref LevelsUnlocked = 16\n", shows[2]);
	}

	[Fact]
	public void TheLevelFailScreenShowsAnAdAndRetriesTheSameLevel() {
		string[] shows = Play(StartLevel2 + Repeat("hit Bullet; ", 10) + "wait 0.6; show; click Mgames; click Home; level LevelFail; click RetryButton");
		Assert.Contains("Ads: ShowAd LEVEL_FAIL\n", shows[0]);
		Assert.Contains("texture RetryButton at 614.4, 280 size 126 x 124.5\n", shows[1]);
		Assert.Contains("URL opened: market://", shows[1]);
		Assert.Contains("Scene loaded: Menu\n", shows[1]);
		Assert.Contains("Scene loaded: Level2\n", shows[1]);
	}

	[Fact]
	public void NextGoesThroughLoadingToLevelSelectionWithTheNextLevelSaved() {
		// 0.9 s after the click the Loading screen is still up; 0.2 s more reaches LevelSelection.
		string[] shows = Play(StartLevel2 + KillAll2 + "wait 2; click NextButton; wait 0.9; show; wait 0.2; show");
		Assert.StartsWith("scene Loading", shows[1]);
		Assert.StartsWith("scene LevelSelection", shows[2]);
		Assert.Contains("pref Level = 3\n", shows[2]);
	}

	[Fact]
	public void EachTargetWearsOneOfItsDresses() {
		// Run returns with the loaded scene still in place, so the test can read its objects;
		// level 2 has its target of 4 plus one, so 5 enemies.
		Play("level Level2");
		for (int i = 1; i <= 5; i++) {
			GameObject enemy = GameObject.Find("Enemy" + i);
			Assert.Contains(enemy.renderer.material, enemy.GetComponent<MaterialRandomizer>().MyDresses);
		}
	}
}
