using System.IO;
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
			scene.Frames(240, game.input.left_stick_center + new Vector2(80, -80));
			Assert.True(ship.position.x > 1100 && ship.position.y < 100);
			Vector3 view = scene.manager.camera_script.cam_position;
			Assert.Equal(870f, view.x, 1);
			Assert.Equal(-220f, view.y, 1);
			Assert.Equal(view.x, game.audio.camera_pos.x);
			Assert.Equal(view.y, game.audio.camera_pos.y);
			game.item_manager.CreateItem(ship.position + new Vector2(-60, 60), ItemType.BOMB);
			Assert.True(FlyTo(ship.position + new Vector2(-60, 60), 5));
			Wait(2);
			Assert.NotEqual(870f, scene.manager.camera_script.cam_position.x);
			Assert.True(scene.manager.camera_script.cam_position.x <= 870f + 20f);
		}
	}
}
