using System;
using System.IO;
using Ralvelia.Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ralvelia.Tests
{
	/// <summary>
	/// The places the UI hit-tests, in its 1280x720 coordinates.
	/// </summary>
	public static class At
	{
		public static Vector2 PlayWaves = new Vector2(370, 300), PlayChallenges = new Vector2(370, 370), Achievements = new Vector2(370, 440), Options = new Vector2(370, 510), MoreGames = new Vector2(370, 580);
		// The exit and rate prompts put their two answers where the second and third entries stand.
		public static Vector2 PromptFirst = new Vector2(370, 370), PromptSecond = new Vector2(370, 440);
		public static Vector2 Start = new Vector2(910, 635), Back = new Vector2(370, 635);
		public static Vector2 Normal = new Vector2(370, 225), Practice = new Vector2(370, 413);
		public static Vector2 Sfx = new Vector2(370, 150), UiTextures = new Vector2(910, 150), Music = new Vector2(370, 205), GameTextures = new Vector2(910, 205);
		public static Vector2 Autofire = new Vector2(370, 260), Particles = new Vector2(910, 260), Sticks = new Vector2(370, 350), Flip = new Vector2(910, 350);
		public static Vector2 LeftSensitivity = new Vector2(370, 420), RightSensitivity = new Vector2(910, 420), LeftBuffer = new Vector2(370, 490), RightBuffer = new Vector2(910, 490);
		public static Vector2 AdjustButton = new Vector2(370, 560), AdjustSticks = new Vector2(910, 560), Credits = new Vector2(910, 635), AdjustDone = new Vector2(370, 140);
		public static Vector2 UpgradeDone = new Vector2(910, 593);
		// Pause and result panel; the quit confirmation puts YES and NO on the first two.
		public static Vector2 Resume = new Vector2(370, 361), BackToMenu = new Vector2(370, 426), PauseOptions = new Vector2(910, 361), RestartChallenge = new Vector2(910, 426), CycleTips = new Vector2(940, 518);
		public static Vector2 Center = new Vector2(640, 360);

		public static Vector2 Wave(int slot) { return new Vector2(370, 170 + 55 * slot); }
		public static Vector2 Challenge(int i) { return new Vector2(370, 175 + 78 * i); }
		public static Vector2 Upgrade(int slot) { return new Vector2(slot < 5 ? 370 : 910, 200 + 78 * (slot % 5)); }
	}

	/// <summary>
	/// Starts the game through the host's scene in a directory of its own, and drives it as a player
	/// would: taps at the places the UI hit-tests, with time for each screen to come in.
	/// </summary>
	public class Play : IDisposable
	{
		public string dir = Path.Combine(Path.GetTempPath(), "ralvelia-" + Guid.NewGuid().ToString("N"));
		public StringWriter output = new StringWriter();
		public Scene scene;

		public RGame game { get { return scene.game; } }

		public Play()
		{
			Directory.CreateDirectory(dir);
			Console.SetOut(output);
			Boot();
		}

		public void Boot()
		{
			scene = new Scene(dir);
			Wait(60);
		}

		/// <summary>
		/// Leaves the application and starts it again in the same directory.
		/// </summary>
		public void Restart()
		{
			scene.Quit();
			Boot();
		}

		public void Wait(int frames) { scene.Frames(frames); }

		public void Tap(Vector2 at)
		{
			scene.Tap(at.x, at.y);
			Wait(40);
		}

		public void Escape()
		{
			scene.Key(KeyCode.Escape);
			Wait(40);
		}

		/// <summary>
		/// Runs frames until the condition holds, at most the given number.
		/// </summary>
		public bool Until(Func<bool> condition, int frames = 3600)
		{
			for (int i = 0; i < frames && !condition(); i++) Wait(1);
			return condition();
		}

		/// <summary>
		/// PLAY WAVES, a starting wave slot, START and a difficulty; then the tutorial and the
		/// upgrade screen of the first wave are passed, points on RAPID FIRE.
		/// </summary>
		public void StartWaves(Vector2 difficulty, int slot = 0)
		{
			Tap(At.PlayWaves);
			Tap(At.Wave(slot));
			Tap(At.Start);
			Tap(difficulty);
			CloseTutorial();
			Upgrade();
		}

		public void CloseTutorial()
		{
			if (Until(() => game.paused && game.show_tutorial && game.pause_timer > 1, 600)) Tap(At.Center);
		}

		/// <summary>
		/// Waits for the upgrade screen and for its slots to slide into place.
		/// </summary>
		public void OpenUpgrades()
		{
			Assert.True(Until(() => game.upgrading && game.pause_state == 1));
			Wait(60);
		}

		public void Upgrade()
		{
			OpenUpgrades();
			for (int slot = 0; game.GetUpgradesLeft() > 0; slot++)
			{
				Tap(At.Upgrade(slot / 2));
			}
			Tap(At.UpgradeDone);
		}

		/// <summary>
		/// Holds the left stick towards the target until the ship is within reach.
		/// </summary>
		public bool FlyTo(Vector2 target, float reach = 15, int frames = 600)
		{
			for (int i = 0; i < frames; i++)
			{
				Vector2 way = target - game.player_manager.player[0].position;
				if (way.magnitude < reach) return true;
				way.Normalize();
				scene.Frames(1, game.input.left_stick_center + way * 80);
			}
			return false;
		}

		public void Dispose()
		{
			Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
			Directory.Delete(dir, true);
		}
	}
}
