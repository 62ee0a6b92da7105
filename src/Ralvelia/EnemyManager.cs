using UnityEngine;

namespace Ralvelia {
	/// <summary>
	/// A fixed pool of MAX_ENEMIES enemies. sorter lists the live slots after SortEnemies, and
	/// next_enemy is where the search for a free slot starts.
	/// </summary>
	public class EnemyManager {
		public static int MAX_ENEMIES = 250;
		// The reach of a generator's shield, the radius its debris ring is drawn at.
		public static float SHIELD_RANGE = 150.0f;
		public int num_enemies;
		public int next_enemy;
		public Enemy[] enemy;
		public int[] sorter;
		public RGame game;

		public EnemyManager(RGame g) {
			game = g;
			enemy = new Enemy[MAX_ENEMIES];
			for (int i = 0; i < MAX_ENEMIES; i++) {
				enemy[i] = new Enemy(game);
			}
			sorter = new int[MAX_ENEMIES];
		}

		public void SortEnemies() {
			int count = 0;
			for (int i = 0; i < MAX_ENEMIES; i++) {
				if (enemy[i].alive) {
					sorter[count] = i;
					count++;
				}
			}
			num_enemies = count;
		}

		/// <summary>
		/// The spawner's create: nothing is made once the level's d_max_enemies are alive.
		/// </summary>
		public void CreateEnemy(Vector2 pos, float rot, EnemyType type) {
			int count = 0;
			for (int i = 0; i < MAX_ENEMIES; i++) {
				if (enemy[i].alive) count++;
			}
			if (count < game.d_max_enemies) {
				Create(pos, rot, type, false);
			}
		}

		public void CreateEnemyInstant(Vector2 pos, float rot, EnemyType type) {
			Create(pos, rot, type, true);
		}

		/// <summary>
		/// Searches forward from next_enemy, wrapping, and never takes a live slot, since a dying
		/// enemy creates its children from inside its own Destroy.
		/// </summary>
		private void Create(Vector2 pos, float rot, EnemyType type, bool instant) {
			for (int i = 0; i < MAX_ENEMIES; i++) {
				int slot = (next_enemy + i) % MAX_ENEMIES;
				if (!enemy[slot].alive) {
					next_enemy = (slot + 1) % MAX_ENEMIES;
					enemy[slot].Create(pos, slot, rot, type, instant);
					return;
				}
			}
		}

		public void Update() {
			// Shields are marked anew each frame: every enemy within reach of a live generator,
			// other than a generator, is shielded.
			for (int i = 0; i < MAX_ENEMIES; i++) {
				enemy[i].shielded = false;
			}
			for (int i = 0; i < MAX_ENEMIES; i++) {
				if (enemy[i].alive && enemy[i].shielder) {
					for (int j = 0; j < MAX_ENEMIES; j++) {
						if (enemy[j].alive && !enemy[j].shielder && (enemy[j].position - enemy[i].position).SqrMagnitude() < SHIELD_RANGE * SHIELD_RANGE) {
							enemy[j].shielded = true;
						}
					}
				}
			}
			for (int i = 0; i < MAX_ENEMIES; i++) {
				if (enemy[i].alive) {
					enemy[i].Update();
					if (enemy[i].alive && enemy[i].CollideWithBorders(true)) {
						enemy[i].CollideReaction();
					}
					if (enemy[i].alive) {
						enemy[i].PushEnemies();
					}
				}
			}
		}

		/// <summary>
		/// Clears the alive flags without effects; the cells are emptied by ResetCells after it.
		/// </summary>
		public void DestroyAll() {
			for (int i = 0; i < MAX_ENEMIES; i++) {
				enemy[i].alive = false;
			}
			num_enemies = 0;
		}

		/// <summary>
		/// Every live enemy dies with its effects, but scores nothing and leaves no children.
		/// </summary>
		public void DestroyAllExplode() {
			for (int i = 0; i < MAX_ENEMIES; i++) {
				if (enemy[i].alive) {
					enemy[i].Destroy(false, false);
				}
			}
		}

		/// <summary>
		/// A REFLECTOR 150 units from the player towards the arena centre, beyond the ship's touch
		/// and its 50 unit invulnerability blast.
		/// </summary>
		public void SpawnCornerReflector(Vector2 player_pos) {
			Vector2 dir = RGame.ARENA_CENTER - player_pos;
			dir.Normalize();
			CreateEnemy(player_pos + dir * 150.0f, 0.0f, EnemyType.REFLECTOR);
		}

		/// <summary>
		/// Points from pos to the nearest live enemy, the way an aim stick does; zero when there is
		/// none.
		/// </summary>
		public Vector2 FindClosestEnemyVec(Vector2 pos) {
			return FindClosestEnemyVecRange(pos, Mathf.Infinity);
		}

		/// <summary>
		/// The unit vector from pos to the nearest live enemy within range, else zero.
		/// </summary>
		public Vector2 FindClosestEnemyVecRange(Vector2 pos, float range) {
			Vector2 output = Vector2.zero;
			float best = range * range;
			for (int i = 0; i < MAX_ENEMIES; i++) {
				if (enemy[i].alive) {
					Vector2 v = enemy[i].position - pos;
					if (v.SqrMagnitude() < best) {
						best = v.SqrMagnitude();
						output = v;
					}
				}
			}
			output.Normalize();
			return output;
		}
	}
}
