/*
 * Covers play inside a wave: the tutorial, sticks and autofire, the super meter, items, the
 * upgrade screen, game over, the pause menu, challenges, practice and the scoring rules. Most
 * tests enter through StartWaves; those that need the upgrade screen untouched repeat its taps by
 * hand. Frames given a position hold a touch there, so stick input is an offset of up to 80 from a
 * stick centre, and the big button is the second button position. Projectiles counts live
 * projectiles of a type over the whole pool.
 */
using System.IO;
using Ralvelia.Host;
using UnityEngine;
using Xunit;

namespace Ralvelia.Tests
{
	public class WaveTests : Play
	{
		Player ship { get { return game.player_manager.player[0]; } }

		Vector2 BigButton { get { return game.input.button_pos[1]; } }

		int Projectiles(ProjectileType type)
		{
			int n = 0;
			foreach (Projectile p in game.projectile_manager.projectile) if (p.alive && p.type == type) n++;
			return n;
		}

		[Fact]
		public void TheTutorialPausesPlayUntilATapAfterASecond()
		{
			Tap(At.PlayWaves);
			Tap(At.Start);
			Tap(At.Normal);
			// A tap right after the tutorial shows is ignored; after 60 frames a tap closes it and
			// resumes play, and pausing the scene saves show_tutorial as False.
			Assert.True(Until(() => game.paused && game.show_tutorial));
			Assert.True(game.ui_manager[1].TypeExists(UIElementType.TUTORIAL));
			Tap(At.Center);
			Assert.True(game.show_tutorial);
			Wait(60);
			Tap(At.Center);
			Assert.False(game.show_tutorial);
			Assert.False(game.paused);
			scene.Pause();
			Assert.Contains("show_tutorial\tFalse", File.ReadAllText(Path.Combine(dir, "PlayerPrefs.txt")));
		}

		[Fact]
		public void SticksMoveAndAimTheShipAndAutofireFindsTheNearestEnemy()
		{
			StartWaves(At.Normal);
			Vector2 start = ship.position;
			// Holding up for 30 frames moves the ship more than 20 units up with x unchanged; 150
			// more frames bring it to the top edge and keep it within 30 of it.
			scene.Frames(30, game.input.left_stick_center + new Vector2(0, -80));
			Assert.True(ship.position.y < start.y - 20);
			Assert.Equal(start.x, ship.position.x, 1);
			scene.Frames(150, game.input.left_stick_center + new Vector2(0, -80));
			Assert.True(ship.position.y >= game.arena_top && ship.position.y < game.arena_top + 30);

			// Clearing projectiles first leaves only those fired by the right stick held to the
			// right, all heading mostly right.
			game.projectile_manager.DestroyAll();
			scene.Frames(20, game.input.right_stick_center + new Vector2(80, 0));
			Assert.True(Projectiles(ProjectileType.NORMAL) > 0);
			foreach (Projectile p in game.projectile_manager.projectile) if (p.alive) Assert.True(p.direction.x > 0.9f);

			game.projectile_manager.DestroyAll();
			game.enemy_manager.DestroyAll();
			game.enemy_manager.CreateEnemyInstant(ship.position + new Vector2(-300, 200), 0, EnemyType.MINE);
			Wait(40);
			// The zero vector marks that no enemy was seen yet; the ship's rotation must face the
			// nearest enemy within a dot product of 0.9.
			Vector2 nearest = Vector2.zero;
			foreach (Enemy e in game.enemy_manager.enemy)
			{
				if (e.alive && (nearest == Vector2.zero || (e.position - ship.position).sqrMagnitude < nearest.sqrMagnitude)) nearest = e.position - ship.position;
			}
			nearest.Normalize();
			Assert.True(Vector2.Dot(game.AngleToVector(ship.rotation), nearest) > 0.9f);
			Assert.True(Projectiles(ProjectileType.NORMAL) > 0);
		}

		[Fact]
		public void TheBigButtonFiresTheBallisticWhileTheMeterLasts()
		{
			StartWaves(At.Normal);
			// Firing needs a meter of at least 1, and pressing the big button spends one unit.
			Assert.True(Until(() => ship.super_meter >= 1));
			float meter = ship.super_meter;
			scene.Frames(2, BigButton);
			Assert.True(ship.super_firing);
			Assert.True(ship.super_meter <= meter - 1 + 0.01f);
			Wait(10);
			Assert.True(RGame.FRAMETIME < Scene.FRAME * 0.75f);
			Assert.True(Projectiles(ProjectileType.BALLISTIC) > 0);
			Assert.True(Until(() => !ship.super_firing));
			// Once firing stops, the meter refills over the next 300 frames.
			float drained = ship.super_meter;
			Wait(300);
			Assert.True(ship.super_meter > drained);
		}

		[Fact]
		public void ItemsDoWhatTheyAreFor()
		{
			StartWaves(At.Normal);
			// The wave drops a bomb item; flying onto it detonates it and kills enemies.
			Assert.True(Until(() => game.item_manager.CurrentPowerups(ItemType.BOMB) == 1));
			Item bomb = null;
			foreach (Item i in game.item_manager.item) if (i.alive && i.type == ItemType.BOMB) bomb = i;
			int kills = game.total_enemies_killed;
			Assert.True(FlyTo(bomb.position, 10));
			Assert.True(Until(() => !bomb.alive, 10));
			Assert.Equal(1, game.bombs_detonated);
			Assert.True(game.total_enemies_killed > kills);

			int lives = game.num_lives;
			game.item_manager.CreateItem(ship.position + new Vector2(100, 0), ItemType.EXTRA);
			FlyTo(ship.position + new Vector2(100, 0), 5);
			// An extra life and a multiplier item each take effect within 30 frames of pickup, the
			// multiplier rising by 2.
			Assert.True(Until(() => game.num_lives == lives + 1, 30));

			int multiplier = game.score_multiplier;
			game.item_manager.CreateItem(ship.position + new Vector2(0, 100), ItemType.MULTIPLIER);
			FlyTo(ship.position + new Vector2(0, 100), 5);
			Assert.True(Until(() => game.score_multiplier == multiplier + 2, 30));
		}

		[Fact]
		public void TheUpgradeScreenSpendsItsBudgetAndDoneResumesPlay()
		{
			Tap(At.PlayWaves);
			Tap(At.Start);
			Tap(At.Normal);
			CloseTutorial();
			OpenUpgrades();
			// Wave 1 gives a budget of 2; Done with a point left keeps the screen open.
			Assert.Equal(2, game.GetTotalUpgrades(game.wave_num));
			Tap(At.Upgrade(3));
			Tap(At.UpgradeDone);
			Assert.True(game.upgrading);
			Tap(At.Upgrade(6));
			Assert.Equal(1, ship.upgrades[6]);
			Assert.Equal(0, game.GetUpgradesLeft());
			// With the budget spent, slot 5 cannot be bought, while tapping bought slot 6 refunds
			// it and the next tap buys it back.
			Tap(At.Upgrade(5));
			Assert.Equal(0, ship.upgrades[5]);
			Tap(At.Upgrade(6));
			Assert.Equal(0, ship.upgrades[6]);
			Tap(At.Upgrade(6));
			Tap(At.UpgradeDone);
			Assert.False(game.upgrading);
			Assert.False(game.paused);
			Assert.Equal(1, ship.upgrades[3]);
			// The point in slot 3 shows as blaster fire once play resumes.
			Assert.True(Until(() => Projectiles(ProjectileType.BLASTER) > 0));
		}

		[Fact]
		public void LosingTheLastLifeEndsInGameOverWithTheScoreOnTheBoard()
		{
			StartWaves(At.Normal);
			Assert.True(Until(() => game.score_total > 0));
			// With autofire off the ship is left to die; sub_state 10 is game over, and the score
			// is already first on board 0.
			game.option_autofire = false;
			Assert.True(Until(() => game.sub_state == 10, 60 * 600));
			Wait(30);
			Assert.True(game.ui_manager[1].TypeExists(UIElementType.PAUSE_MENU));
			Assert.False(game.finished);
			Assert.Equal(game.score_total, game.stats.local_scores[0]);
			// Resume restarts at wave 1 with 2 lives and no score.
			Tap(At.Resume);
			Assert.Equal(1, game.wave_num);
			Assert.Equal(2, game.num_lives);
			Assert.Equal(0, game.score_total);
			Upgrade();
			Assert.True(Until(() => game.sub_state == 10, 60 * 600));
			Wait(30);
			Tap(At.BackToMenu);
			Assert.True(Until(() => game.game_state == GameState.GS_WAVES_SELECT, 120));
		}

		[Fact]
		public void ThePauseMenuResumesCyclesTipsAndLeavesAfterAsking()
		{
			StartWaves(At.Normal);
			// Holding the first button pauses the game; CycleTips moves the tip index to 1, and
			// options open from the pause menu.
			scene.Frames(2, game.input.button_pos[0]);
			Wait(40);
			Assert.True(game.paused);
			Tap(At.Resume);
			Assert.False(game.paused);
			Escape();
			Assert.True(game.paused);
			Tap(At.CycleTips);
			Assert.Equal(1, game.pause_tips_index);
			Tap(At.PauseOptions);
			Tap(At.Autofire);
			Assert.False(game.option_autofire);
			Tap(At.Back);
			// The quit confirmation is pause_state 3; NO, at the BackToMenu spot, returns to 2,
			// and YES, at the Resume spot, leaves to wave select.
			Tap(At.BackToMenu);
			Assert.Equal(3, game.pause_state);
			Tap(At.BackToMenu);
			Assert.Equal(2, game.pause_state);
			Tap(At.BackToMenu);
			Tap(At.Resume);
			Assert.True(Until(() => game.game_state == GameState.GS_WAVES_SELECT, 120));
		}

		[Fact]
		public void AChallengeRunsItsTimeAndItsScoreLandsOnItsBoard()
		{
			Tap(At.PlayChallenges);
			Tap(At.Challenge(4));
			Tap(At.Start);
			Tap(At.Normal);
			CloseTutorial();
			Upgrade();
			Wait(300);
			Escape();
			// After 300 frames the timer has dropped by more than 4, and restarting the challenge
			// resets it to within 1 of CHALLENGE_TIME.
			Assert.True(game.c_timer < RGame.CHALLENGE_TIME - 4);
			Tap(At.RestartChallenge);
			Upgrade();
			Assert.True(game.c_timer > RGame.CHALLENGE_TIME - 1);
			// No scripted player lives through two minutes on one life, so the ship is kept
			// invulnerable as it is while a challenge's end is played out.
			long in_play = 0;
			for (int f = 0; f < 60 * 200 && game.sub_state != 10; f++)
			{
				if (game.sub_state == 5) in_play = game.score_total;
				game.player_manager.MakeInvulnerable();
				Wait(1);
			}
			Assert.True(game.finished);
			Assert.True(game.c_timer <= 0);
			Assert.True(in_play > 0);
			Assert.True(game.score_total > in_play);
			// Challenge 4 scores on board 5, which starts at 50.
			Assert.Equal(game.score_total, game.stats.local_scores[50]);
			Assert.Equal(game.score_total, game.composite_score);
			Assert.Equal(1, game.stats.defeated_challenges);
		}

		[Fact]
		public void PracticeGivesMoreLivesAndNoScoreBoost()
		{
			Tap(At.PlayWaves);
			Tap(At.Start);
			Tap(At.Practice);
			CloseTutorial();
			OpenUpgrades();
			// Practice starts with 4 lives, and slot 9 cannot be bought, so the budget stays at 2.
			Assert.True(game.practice);
			Assert.Equal(4, game.num_lives);
			Tap(At.Upgrade(9));
			Assert.Equal(0, ship.upgrades[9]);
			Assert.Equal(2, game.GetUpgradesLeft());
		}

		[Fact]
		public void ScoresKillsAndUpgradeBudgetsFollowTheirRules()
		{
			StartWaves(At.Normal);
			game.score_total = 0;
			game.score_multiplier = 25;
			// A counted score is divided by 10 in integers before the multiplier, so 1234 gives
			// 123 * 25; an uncounted score is added as it is.
			game.AddScore(1234, true);
			Assert.Equal(123 * 25, game.score_total);
			game.AddScore(1234, false);
			Assert.Equal(123 * 25 + 1234, game.score_total);

			game.enemy_manager.CreateEnemyInstant(new Vector2(300, 300), 0, EnemyType.SWARM);
			game.enemy_manager.CreateEnemyInstant(new Vector2(900, 300), 0, EnemyType.SWARM);
			Enemy counted = game.enemy_manager.enemy[game.enemy_manager.next_enemy - 2];
			Enemy uncounted = game.enemy_manager.enemy[game.enemy_manager.next_enemy - 1];
			int killed = game.enemies_killed;
			long score = game.score_total;
			// Destroy with false for its second argument neither counts a kill nor scores; with
			// true it counts one and adds the enemy's score / 10 * 25.
			uncounted.Destroy(true, false);
			Assert.Equal(killed, game.enemies_killed);
			Assert.Equal(score, game.score_total);
			counted.Destroy(true, true);
			Assert.Equal(killed + 1, game.enemies_killed);
			Assert.Equal(score + counted.score / 10 * 25, game.score_total);

			int[] budgets = new int[4];
			int[] waves = { 1, 6, 11, 16 };
			for (int i = 0; i < 4; i++)
			{
				game.wave_num = waves[i];
				budgets[i] = game.GetWaveUpgrades(game.wave_num);
			}
			// Budgets rise by one every five waves, 2, 3 and 4 for waves 1, 6 and 11, and keep
			// rising after that.
			Assert.Equal(new[] { 2, 3, 4 }, new[] { budgets[0], budgets[1], budgets[2] });
			Assert.True(budgets[3] > budgets[2]);
		}
	}
}
