/*
 * Drives the menus with taps and escape presses through the inherited Play helpers, then checks
 * game_state, sub_state, scoreboards and saved data. Each test gets a game freshly booted in its
 * own directory, and Tap and Escape each run 40 frames so a screen settles before the next assert.
 * sub_state marks the prompts: 5 after escape on the main menu, 3 for the rate prompt, and 1 once
 * a prompt is answered. Saving is checked through the PlayerPrefs.txt file in that directory, or
 * through Restart, which quits and boots again there.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Ralvelia.Tests
{
	public class MenuTests : Play
	{
		[Fact]
		public void BootsToTheMainMenuAndPlayWavesOpensWaveSelect()
		{
			Assert.Equal(GameState.GS_MAIN_MENU, game.game_state);
			Assert.True(game.ui_manager[0].TypeExists(UIElementType.MAIN_MENU));
			Tap(At.PlayWaves);
			Assert.Equal(GameState.GS_WAVES_SELECT, game.game_state);
		}

		[Fact]
		public void AScriptPlaysTouchesAndKeysAndTheGameSavesAtItsEnd()
		{
			// The script holds one command per line: tap PLAY WAVES, escape back, tap PLAY
			// CHALLENGES and quit, so the run ends on challenge select and quitting writes the
			// prefs file.
			scene.Run(new StringReader("tap 370 300\nwait 40\nkey Escape\nwait 40\ntap 370 370\nwait 40\nquit\nwait 40"));
			Assert.Equal(GameState.GS_CHALLENGE_SELECT, game.game_state);
			Assert.True(File.Exists(Path.Combine(dir, "PlayerPrefs.txt")));
		}

		[Fact]
		public void EachMainMenuEntryOpensItsScreenAndBackReturns()
		{
			Tap(At.PlayChallenges);
			Assert.Equal(GameState.GS_CHALLENGE_SELECT, game.game_state);
			Tap(At.Back);
			Assert.Equal(GameState.GS_MAIN_MENU, game.game_state);
			Tap(At.Achievements);
			Assert.Equal(GameState.GS_ACHIEVEMENTS, game.game_state);
			Escape();
			Assert.Equal(GameState.GS_MAIN_MENU, game.game_state);
			Tap(At.Options);
			Assert.Equal(GameState.GS_OPTIONS, game.game_state);
			Tap(At.Back);
			Assert.Equal(GameState.GS_MAIN_MENU, game.game_state);
			Tap(At.MoreGames);
			Assert.Equal(GameState.GS_MORE_GAMES, game.game_state);
			Escape();
			Assert.Equal(GameState.GS_MAIN_MENU, game.game_state);
		}

		[Fact]
		public void EscapeOnTheMainMenuAsksBeforeTheGameEnds()
		{
			// Escape on the main menu opens the exit prompt as sub_state 5; its second answer
			// closes it back to 1 and the game keeps running.
			Escape();
			Assert.Equal(5, game.sub_state);
			Tap(At.PromptSecond);
			Assert.Equal(1, game.sub_state);
			Assert.False(scene.Ended);
			Escape();
			// The first answer ends the scene only after a delay, hence the 90-frame wait.
			Tap(At.PromptFirst);
			Wait(90);
			Assert.True(scene.Ended);
		}

		[Fact]
		public void OnlyUnlockedStartingWavesCanBeChosen()
		{
			// With waves unlocked up to 11, slot 2 is the highest that can be chosen; tapping slot
			// 3 leaves stage_select at 0, and slot 2 starts play at wave 11.
			game.stats.high_wave_unlocked = 11;
			Tap(At.PlayWaves);
			Tap(At.Wave(3));
			Assert.Equal(0, game.stage_select);
			Tap(At.Wave(2));
			Assert.Equal(2, game.stage_select);
			Tap(At.Start);
			Assert.Equal(GameState.GS_DIFFICULTY_SELECT, game.game_state);
			Tap(At.Normal);
			Assert.True(Until(() => game.game_state == GameState.GS_GAMEPLAY));
			Assert.Equal(11, game.wave_num);
			Assert.False(game.practice);
			// Normal wave play starts with 2 lives and is not practice.
			Assert.Equal(2, game.num_lives);
		}

		[Fact]
		public void EachChallengeCanBeChosenAndStarted()
		{
			Tap(At.PlayChallenges);
			var infos = new System.Collections.Generic.HashSet<string>();
			// Going from 4 down to 0 makes every tap a change of selection, slot 0 included, since
			// the selection starts at 0.
			for (int i = 4; i >= 0; i--)
			{
				Tap(At.Challenge(i));
				Assert.Equal(i, game.stage_select);
				infos.Add(game.challenge_info);
			}
			Assert.Equal(5, infos.Count);
			Tap(At.Challenge(3));
			Tap(At.Start);
			Tap(At.Normal);
			Assert.True(Until(() => game.game_state == GameState.GS_GAMEPLAY));
			Assert.Equal(3, game.challenge);
			// Challenge 3 starts as game.challenge 3, on one life.
			Assert.Equal(1, game.num_lives);
		}

		[Fact]
		public void ScoreboardRowsComeFromTheChosenBoard()
		{
			// The last argument picks the board: board 0 shows on wave select, and board 3 shows
			// on challenge 2, so a challenge's board is its index plus one.
			game.stats.AddLocalScore(5000, "1", 0);
			game.stats.AddLocalScore(7000, "1:00.0", 3);
			Tap(At.PlayChallenges);
			Tap(At.Challenge(2));
			Assert.Equal(7000, game.sb_scores[0]);
			Tap(At.Challenge(1));
			Assert.Equal(0, game.sb_scores[0]);
			Tap(At.Back);
			Tap(At.PlayWaves);
			Assert.Equal(5000, game.sb_scores[0]);
		}

		[Fact]
		public void LocalScoresKeepEachBoardsTenBestInOrder()
		{
			Stats stats = new Stats();
			// Each board holds ten slots from board * 10, so board 2 starts at 20; twelve scores
			// of 100 to 1200 leave 1200 first and 300 tenth, dropping 100 and 200, and index 30,
			// the first slot of board 3, stays 0.
			for (int i = 1; i <= 12; i++) stats.AddLocalScore(i * 100, i.ToString(), 2);
			Assert.Equal(1200, stats.local_scores[20]);
			Assert.Equal(300, stats.local_scores[29]);
			Assert.Equal("12", stats.local_extras[20]);
			Assert.Equal(0, stats.local_scores[30]);
		}

		[Fact]
		public void MoreGamesOpensEachAddressAndBackSaves()
		{
			Tap(At.MoreGames);
			// The four entries lie 118 units apart from y 165; each tap writes an OpenURL line to
			// the captured console output.
			for (int i = 0; i < 4; i++) Tap(new Vector2(370, 165 + 118 * i));
			for (int i = 1; i <= 4; i++) Assert.Contains("OpenURL market://details?id=com.example.app" + i, output.ToString());
			Tap(At.Back);
			Assert.Equal(GameState.GS_MAIN_MENU, game.game_state);
			Assert.True(File.Exists(Path.Combine(dir, "PlayerPrefs.txt")));
		}

		[Fact]
		public void TheRatePromptComesOncePlayTimePassesItsMark()
		{
			// Setting achieve_value[1] one past rate_the_game_time makes the rate prompt
			// (sub_state 3) open on return from options; the second answer declines without
			// marking it done, so it comes back the next time.
			game.achievements.achieve_value[1] = game.rate_the_game_time + 1;
			Tap(At.Options);
			Tap(At.Back);
			Assert.Equal(3, game.sub_state);
			Tap(At.PromptSecond);
			Assert.Equal(1, game.sub_state);
			Assert.False(game.rate_the_game_done);
			game.achievements.achieve_value[1] = game.rate_the_game_time + 1;
			Tap(At.Options);
			Tap(At.Back);
			// The first answer marks it done and opens the game's link, after which returning from
			// options leaves sub_state at 1.
			Tap(At.PromptFirst);
			Assert.True(game.rate_the_game_done);
			Assert.Contains("OpenURL market://details?id=com.example.thisgame", output.ToString());
			Tap(At.Options);
			Tap(At.Back);
			Assert.Equal(1, game.sub_state);
		}

		[Fact]
		public void SettingsUnlockedWavesScoresAndAchievementsSurviveARestart()
		{
			Tap(At.Options);
			Tap(At.Sfx);
			Tap(At.Flip);
			Tap(At.Back);
			game.stats.high_wave_unlocked = 21;
			game.stats.AddLocalScore(12345, "7", 0);
			game.achievements.AchieveAddValue(2, 42);
			// Pausing the scene writes the prefs, which the restart then reads back.
			scene.Pause();
			Restart();
			Assert.False(game.option_sfx);
			Assert.Equal(0f, game.audio.volume_fx);
			Assert.True(game.input.flip_controls);
			Assert.Equal(21, game.stats.high_wave_unlocked);
			Assert.Equal(12345, game.stats.local_scores[0]);
			Assert.Equal(42, game.achievements.achieve_value[2]);
		}
	}
}
