/*
 * Plays stretches of a wave by holding sticks and tapping, then checks enemy bounds, wave
 * clearing, the camera, achievement completion and the reflector sent after a camping ship. Each
 * test starts waves on normal difficulty through StartWaves, which also spends the first upgrades,
 * and the ship is player 0.
 */
using UnityEngine;
using Xunit;

namespace Ralvelia.Tests
{
	public class PlayTests : Play
	{
		Player ship { get { return game.player_manager.player[0]; } }

		[Fact]
		public void AWaveSpawnsEnemiesTheShipKillsThemAndTheWaveIsCleared()
		{
			StartWaves(At.Normal);
			bool inside = true;
			long score_in_play = 0;
			// The loop runs until wave 2 reaches sub_state 2 or 7200 frames pass; live enemies are
			// read through the sorter up to num_enemies, and the last score seen while sub_state
			// is 5 must later be topped by the total.
			for (int f = 0; f < 7200 && !(game.wave_num == 2 && game.sub_state == 2); f++)
			{
				Wait(1);
				for (int i = 0; i < game.enemy_manager.num_enemies; i++)
				{
					Enemy e = game.enemy_manager.enemy[game.enemy_manager.sorter[i]];
					inside &= e.position.x >= game.arena_left && e.position.x <= game.arena_right && e.position.y >= game.arena_top && e.position.y <= game.arena_bottom;
				}
				if (game.sub_state == 5) score_in_play = game.score_total;
			}
			Assert.True(inside);
			Assert.Equal(2, game.wave_num);
			Assert.True(score_in_play > 0);
			Assert.True(game.score_total > score_in_play);
			Assert.Equal(2, game.stats.high_wave_unlocked);
			Assert.True(game.total_enemies_killed >= 150);
			Assert.Equal(0, game.enemy_manager.num_enemies);
		}

		[Fact]
		public void TheCameraFollowsTheShipWithinItsLimitsAndABombShakesIt()
		{
			StartWaves(At.Normal);
			// Holding the stick up and right for 240 frames drives the ship into the top-right
			// corner, where the camera stops at (870, -220) and the audio listener follows it.
			scene.Frames(240, game.input.left_stick_center + new Vector2(80, -80));
			Assert.True(ship.position.x > 1100 && ship.position.y < 100);
			Vector3 view = scene.manager.camera_script.cam_position;
			Assert.Equal(870f, view.x, 1);
			Assert.Equal(-220f, view.y, 1);
			Assert.Equal(view.x, game.audio.camera_pos.x);
			Assert.Equal(view.y, game.audio.camera_pos.y);
			// Picking up a bomb moves the camera off 870, but by no more than 20.
			game.item_manager.CreateItem(ship.position + new Vector2(-60, 60), ItemType.BOMB);
			Assert.True(FlyTo(ship.position + new Vector2(-60, 60), 5));
			Wait(2);
			Assert.NotEqual(870f, scene.manager.camera_script.cam_position.x);
			Assert.True(scene.manager.camera_script.cam_position.x <= 870f + 20f);
		}
	
		int Banners()
		{
			int n = 0;
			foreach (UIElement e in game.ui_manager[1].ui_element) if (e.alive && e.type == UIElementType.ACHIEVEMENT_ADD) n++;
			return n;
		}

		[Fact]
		public void AReachedGoalCompletesItsAchievementOnceAndItIsKept()
		{
			// With achievements 10 to 18 complete and achievement 2 at 9999, completing it makes
			// 10 and raises the wave's upgrade total from 2 to 3.
			for (int i = 10; i < 19; i++) game.achievements.achieve_complete[i] = true;
			game.achievements.achieve_value[2] = 9999;
			StartWaves(At.Normal);
			Assert.Equal(2, game.GetTotalUpgrades(game.wave_num));
			Assert.True(Until(() => game.achievements.achieve_complete[2]));
			Wait(1);
			Assert.Equal(1, Banners());
			Wait(120);
			Assert.True(game.achievements.achieve_value[2] > 10000);
			// One banner still shows after 120 frames though the value keeps rising, so completion
			// is announced once.
			Assert.Equal(1, Banners());
			Assert.Equal(10, game.achievements.GetAchievementCount());
			Assert.Equal(3, game.GetTotalUpgrades(game.wave_num));
			Escape();
			// BackToMenu opens the quit confirmation, whose YES sits where Resume is.
			Tap(At.BackToMenu);
			Tap(At.Resume);
			Tap(At.Back);
			Tap(At.Achievements);
			Assert.Equal(GameState.GS_ACHIEVEMENTS, game.game_state);
			Restart();
			Assert.True(game.achievements.achieve_complete[2]);
			Assert.Equal(10, game.achievements.GetAchievementCount());
		}

		[Fact]
		public void CampingInACornerSendsAReflectorBetweenShipAndCentre()
		{
			StartWaves(At.Normal);
			// Holding the stick towards the top-left corner camps the ship there until a reflector
			// appears, more than 100 away and nearer the centre than the ship.
			Vector2 corner_hold = game.input.left_stick_center + new Vector2(-80, -80);
			Enemy reflector = null;
			for (int f = 0; f < 1800 && reflector == null; f++)
			{
				scene.Frames(1, corner_hold);
				foreach (Enemy e in game.enemy_manager.enemy) if (e.alive && e.type == EnemyType.REFLECTOR) reflector = e;
			}
			Assert.NotNull(reflector);
			Assert.True((reflector.position - ship.position).magnitude > 100);
			Assert.True((reflector.position - RGame.ARENA_CENTER).magnitude < (ship.position - RGame.ARENA_CENTER).magnitude);
		}
	}
}
