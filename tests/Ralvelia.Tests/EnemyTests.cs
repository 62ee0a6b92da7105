/*
 * Checks enemy spawning, splitting, shielding, targeting and the spatial cell grid by calling the
 * enemy manager and a fresh cell manager directly. The constructor drives the menus into the first
 * wave's upgrade screen, so each test starts paused with no enemies spawning by themselves while
 * the booted scene keeps running. New enemies are read back from the slot just below next_enemy.
 * Count scans the whole pool for live enemies of a type, so it sees every spawn result without
 * depending on the manager's sorted list.
 */
using UnityEngine;
using Xunit;

namespace Ralvelia.Tests
{
	/// <summary>
	/// The rules under the enemies, tried on the upgrade screen of the first wave, where play is
	/// paused and nothing spawns by itself.
	/// </summary>
	public class EnemyTests : Play
	{
		EnemyManager enemies { get { return game.enemy_manager; } }

		/// <summary>
		/// No wave slot is tapped, so the first slot and normal difficulty are used; Until waits up
		/// to its default 3600 frames for the upgrade screen, and every test relies on that pause.
		/// </summary>
		public EnemyTests()
		{
			Tap(At.PlayWaves);
			Tap(At.Start);
			Tap(At.Normal);
			CloseTutorial();
			Assert.True(Until(() => game.upgrading));
		}

		int Count(EnemyType type)
		{
			int n = 0;
			foreach (Enemy e in enemies.enemy) if (e.alive && e.type == type) n++;
			return n;
		}

		[Fact]
		public void AMeteorKilledByAShotSplitsIntoFourMinisInFreeSlots()
		{
			enemies.CreateEnemyInstant(new Vector2(300, 300), 0, EnemyType.METEOR);
			Enemy meteor = enemies.enemy[enemies.next_enemy - 1];
			long score = game.score_total;
			// ApplyDamage returns true when the hit kills; 1000 is enough to kill a meteor here.
			Assert.True(meteor.ApplyDamage(1000, Vector2.right, meteor.position, false, 1));
			Assert.False(meteor.alive);
			Assert.Equal(4, Count(EnemyType.MINI));
			// The score already rises at the kill itself, before any of the minis is touched.
			Assert.True(game.score_total > score);
			enemies.DestroyAllExplode();
			Assert.Equal(0, Count(EnemyType.MINI));
			// After the four minis are exploded away, the total is exactly the start plus the
			// meteor's own score, so DestroyAllExplode awards nothing for them.
			Assert.Equal(score + meteor.score, game.score_total);
		}

		[Fact]
		public void TheSpawnerStopsAtTheLevelsCapWhileSplitsGoOn()
		{
			// The level cap limits CreateEnemy: five swarm calls with a cap of 3 leave three
			// swarms.
			game.d_max_enemies = 3;
			for (int i = 0; i < 5; i++) enemies.CreateEnemy(new Vector2(200 + 50 * i, 200), 0, EnemyType.SWARM);
			Assert.Equal(3, Count(EnemyType.SWARM));
			// CreateEnemyInstant, the call splits use, goes past that cap.
			enemies.CreateEnemyInstant(new Vector2(500, 200), 0, EnemyType.MINI);
			Assert.Equal(1, Count(EnemyType.MINI));
			// Instant creation stops only at the pool size: three swarms and one mini already hold
			// 4 slots, so MAX_ENEMIES - 4 mines fit and the remaining calls add nothing.
			for (int i = 0; i < EnemyManager.MAX_ENEMIES; i++) enemies.CreateEnemyInstant(new Vector2(900, 600), 0, EnemyType.MINE);
			Assert.Equal(EnemyManager.MAX_ENEMIES - 4, Count(EnemyType.MINE));
		}

		[Fact]
		public void GeneratorsShieldNearbyEnemiesOnlyWhileTheyLive()
		{
			enemies.CreateEnemyInstant(new Vector2(300, 300), 0, EnemyType.SHIELD);
			Enemy generator = enemies.enemy[enemies.next_enemy - 1];
			enemies.CreateEnemyInstant(new Vector2(400, 300), 0, EnemyType.SWARM);
			Enemy near = enemies.enemy[enemies.next_enemy - 1];
			enemies.CreateEnemyInstant(new Vector2(700, 300), 0, EnemyType.SWARM);
			Enemy far = enemies.enemy[enemies.next_enemy - 1];
			// One Update is needed before shield flags are set: the swarm 100 units from the
			// generator is shielded, the one 400 away is not, and the generator does not shield
			// itself.
			enemies.Update();
			Assert.True(near.shielded);
			Assert.False(far.shielded);
			Assert.False(generator.shielded);
			// A shielded enemy survives 1000 damage and ApplyDamage reports no kill.
			Assert.False(near.ApplyDamage(1000, Vector2.right, near.position, false, 1));
			Assert.True(near.alive);
			Assert.True(generator.ApplyDamage(1000, Vector2.right, generator.position, false, 1));
			// After the generator dies, another Update clears the flag on the enemy it covered.
			enemies.Update();
			Assert.False(near.shielded);
		}

		[Fact]
		public void AutoaimAndHomingPointAtTheNearestEnemy()
		{
			Vector2 from = new Vector2(600, 400);
			// With no enemies the query returns the zero vector.
			Assert.Equal(Vector2.zero, enemies.FindClosestEnemyVec(from));
			enemies.CreateEnemyInstant(new Vector2(600, 100), 0, EnemyType.MINE);
			enemies.CreateEnemyInstant(new Vector2(800, 400), 0, EnemyType.MINE);
			// The mines lie 300 above and 200 to the right of the point; the nearer one wins and
			// the result is its unit direction (1, 0).
			Assert.Equal(new Vector2(1, 0), enemies.FindClosestEnemyVec(from));
			// The ranged form returns zero when the nearest enemy lies beyond the range: 200 is
			// within 250 but outside 150.
			Assert.Equal(new Vector2(1, 0), enemies.FindClosestEnemyVecRange(from, 250));
			Assert.Equal(Vector2.zero, enemies.FindClosestEnemyVecRange(from, 150));
		}

		[Fact]
		public void CellsFileEntitiesByTypeAndNumberAndAWalkSurvivesRemoval()
		{
			CellManager cells = new CellManager(game);
			// (620, 410) and (640, 440) share a cell while (660, 410) lies in another, so a cell
			// boundary runs between x 640 and 660 at that height.
			int c = cells.GetCellFromPosition(new Vector2(620, 410));
			Assert.Equal(c, cells.GetCellFromPosition(new Vector2(640, 440)));
			Assert.NotEqual(c, cells.GetCellFromPosition(new Vector2(660, 410)));
			// Entries are keyed by number and type together, so removing projectile 5 keeps enemy
			// 5; three entries remain with the enemy still first.
			cells.AddEntity(c, 5, EntityType.ENEMY);
			cells.AddEntity(c, 5, EntityType.PROJECTILE);
			cells.AddEntity(c, 6, EntityType.PROJECTILE);
			cells.AddEntity(c, 7, EntityType.PROJECTILE);
			cells.RemoveEntity(c, 5, EntityType.PROJECTILE);
			Assert.Equal(3, cells.cells[c].num_objs);
			Assert.Equal(EntityType.ENEMY, cells.cells[c].object_types[0]);

			// A walk that read the count first removes the entry it stands on and still meets the rest.
			int n = cells.cells[c].num_objs;
			var met = new System.Collections.Generic.List<int>();
			// Removal moves the last entry into the freed slot: after projectile 5 goes the order
			// is 5, 7, 6; removing enemy 5 at index 0 moves 6 there, while index 2, now past the
			// count, still holds 6, so a walk bounded by the count read first sees 5, 7, 6.
			for (int j = 0; j < n; j++)
			{
				met.Add(cells.cells[c].object_nums[j]);
				if (cells.cells[c].object_nums[j] == 5) cells.RemoveEntity(c, 5, EntityType.ENEMY);
			}
			Assert.Equal(new[] { 5, 7, 6 }, met);
			Assert.Equal(2, cells.cells[c].num_objs);

			// Adds past capacity are dropped, so the count stops at MAX_OBJECTS.
			for (int i = 0; i < Cell.MAX_OBJECTS + 5; i++) cells.AddEntity(c, 100 + i, EntityType.ENEMY);
			Assert.Equal(Cell.MAX_OBJECTS, cells.cells[c].num_objs);
			cells.ResetCells();
			Assert.Equal(0, cells.cells[c].num_objs);
		}

		[Fact]
		public void PositionsOutsideTheArenaGetACellWithAllItsNeighbours()
		{
			CellManager cells = new CellManager(game);
			// Points far off or just past each edge map to a cell whose nine neighbour offsets all
			// stay inside the array, so a 3x3 lookup around any position stays in bounds.
			foreach (Vector2 p in new[] { new Vector2(-5000, -5000), new Vector2(5000, 5000), new Vector2(-30, 830), new Vector2(1230, -30) })
			{
				int c = cells.GetCellFromPosition(p);
				for (int i = 0; i < 9; i++)
				{
					Assert.InRange(c + cells.cell_offset[i], 0, cells.cells.Length - 1);
				}
			}
			// Points just outside the left and right edges still get different cells.
			Assert.NotEqual(cells.GetCellFromPosition(new Vector2(-30, 400)), cells.GetCellFromPosition(new Vector2(1230, 400)));
		}
	}
}
