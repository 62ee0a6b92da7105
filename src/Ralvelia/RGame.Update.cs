/*
 * Holds the game's per-frame driver and the helpers its states use: score bookkeeping, random
 * arena positions kept clear of players, angle and vector math, nearest-player queries, explosion
 * and push effects, and number and time formatting. Update runs once per frame. It applies
 * next_game_state, derives the scaled FRAMETIME and FRAMETIME_RATIO, polls input and dispatches to
 * the handler for the current state. Menu handlers step through sub_state values, build their UI
 * on entry, act on PushedSelect using menu_selection or menu_selection2, and leave by setting
 * next_game_state. mouse_menu_selection is cleared to -1 after dispatch, so a hover counts only if
 * it is set again before the next frame's menu handler reads it.
 */
using UnityEngine;

namespace Ralvelia {
public partial class RGame {

			/// <summary>
			/// Keeps five recent scores per board in recent_scores, with the newest first. Board sb
			/// owns slots sb*5 through sb*5+4, so for sb = 2 the block is slots 10..14 and the new
			/// score lands in slot 10.
			/// </summary>
			public void AddRecentScore(long score, int sb) {
				
				int first_recent = sb * 5;
				
				// Shift from the back so that nothing is overwritten before it is copied. The
				// oldest score, in slot first_recent+4, is dropped.
				for (int a = 4; a > 0; a--) {
					recent_scores[first_recent + a] = recent_scores[first_recent + a - 1];
				}
				
				recent_scores[first_recent] = score;
				
			}
			
			/// <summary>
			/// Records a finished run, but only outside practice and only with a positive score.
			/// The board index is challenge + 1, so a challenge of -1 maps to board 0 and challenge
			/// n maps to board n+1.
			/// </summary>
			public void AddToLifetimeScore() {
				if (!practice && score_total > 0) {
			
					AddRecentScore(score_total, challenge + 1);
					
					// The label stored with the local score depends on the mode. For challenge >=
					// 0 it is the time used, CHALLENGE_TIME minus c_timer, formatted as m:ss.t;
					// otherwise it is the wave number.
					stats.AddLocalScore(score_total, challenge >= 0 ? FloatToStringTimeTenths(CHALLENGE_TIME - c_timer) : wave_num.ToString(), challenge + 1);
					stats.AddToLifetimeStats(score_total, total_enemies_killed, (int)session_timer);
					
					// Max-type achievement 15 tracks the best non-challenge score and 18 the best
					// challenge score. A challenge score above 1,000,000 also records the current
					// challenge in variety achievement 17.
					if (challenge < 0) {
						achievements.AchieveMax(15, score_total);
					}
					else {
						achievements.AchieveMax(18, score_total);
						if (score_total > 1000000) {
							achievements.AchieveVariety(17, challenge);
						}
				
						// The composite is rebuilt from stored bests after AddLocalScore has run
						// for this run.
						CalculateCompositeScore();
					
						achievements.AchieveMax(19, composite_score);
					}
					
					// Achievements 1 and 0 accumulate play seconds and total score across runs.
					// MainMenuUpdate compares achieve_value[1] with rate_the_game_time.
					achievements.AchieveAddValue(1, (long)session_timer);
					achievements.AchieveAddValue(0, score_total);
				
					UpdateAllLeaderboards();
			
				}
			}
			
			/// <summary>
			/// Sums the player's best score on boards 1 through CHALLENGES, which are the challenge
			/// boards; board 0 is left out.
			/// </summary>
			public void CalculateCompositeScore() {
					composite_score = 0;
					for (int c = 0; c < RGame.CHALLENGES; c++) {
						composite_score += stats.GetPlayerBestScore(c + 1);
					}
			}
			
			// http://www.mathworks.com/matlabcentral/newsreader/view_thread/266974#721220
			public float MapRange(float range_1_max, float range_1_min, float value_1, float range_2_max, float range_2_min) {
				
				// Maps a value linearly from one range to another, with the max bound passed
				// before the min. Values outside range 1 extrapolate. Example: range 1 = 0..10,
				// value 5 and range 2 = 100..200 give a ratio of 0.5 and a result of 150. Equal
				// range-1 bounds divide by zero.
				float range_1 = range_1_max - range_1_min;
				
				float ratio = (value_1 - range_1_min) / range_1;
				
				float value_2 = ratio * (range_2_max - range_2_min) + range_2_min;
				
				return value_2;
				
			}
			
			/// <summary>
			/// Blends a toward b. A b_weight of 0 returns a and 1 returns b; a = 0, b = 8 with
			/// weight 0.25 gives 2.
			/// </summary>
			public float WeightedAverage(float a, float b, float b_weight) {
				return a * (1.0f - b_weight) + b * b_weight;
			}
			
			public bool RandomBool() {
				// Draws a float in 0..1 and returns true below 0.5, which is an even chance.
				double randf = UnityEngine.Random.Range(0f, 1f);

				return randf < 0.5 ? true : false;
			}
			
			public Vector2 RandomArenaPosition(float buffer, float dist) {
				
				// Picks a uniform point inside the arena, inset by buffer on every side, and
				// retries while the nearest live player is within dist. Squared distances avoid a
				// square root. Each retry lowers dist by 2% (100, 98, 96.04, ...), so the required
				// clearance shrinks until a point qualifies.
				Vector2 vec2 = Vector2.zero;
				
				vec2.x = UnityEngine.Random.Range(arena_left + buffer, arena_right - buffer);
				vec2.y = UnityEngine.Random.Range(arena_top + buffer, arena_bottom - buffer);
				
				if (ClosestPlayerDistanceSq(vec2) < dist * dist) {
					return RandomArenaPosition(buffer, dist * 0.98f);
				}
				
				return vec2;
				
			}
			
			public Vector2 RandomArenaPositionCenterBiased(float buffer, float dist, float bias) {
				
				// Uses the same retry scheme as RandomArenaPosition, but each coordinate is pulled
				// toward ARENA_CENTER by a random fraction r in 0..bias. A bias of 0 gives a
				// uniform point. With r = 0.5, a sampled x of 0 and a center x of 400 give x =
				// 200.
				float r = UnityEngine.Random.Range(0.0f, bias);
				
				Vector2 vec2 = Vector2.zero;
				
				vec2.x = UnityEngine.Random.Range(arena_left + buffer, arena_right - buffer) * (1.0f - r) + ARENA_CENTER.x * r;
				vec2.y = UnityEngine.Random.Range(arena_top + buffer, arena_bottom - buffer) * (1.0f - r) + ARENA_CENTER.y * r;
				
				if (ClosestPlayerDistanceSq(vec2) < dist * dist) {
					return RandomArenaPositionCenterBiased(buffer, dist * 0.98f, bias);
				}
				
				return vec2;
				
			}
			
			public Vector2 RandomCorner(float dist) {
				
				// The int overload of Random.Range excludes 4, so r is 0..3 and the default case
				// handles r = 0, the left/top corner. Each corner is inset by corner_offset. A
				// corner that is too close to a player triggers a fresh draw with 2% less
				// clearance.
				int r = UnityEngine.Random.Range(0, 4);
				
				Vector2 vec2 = Vector2.zero;
				
				switch (r) {
					case 1:
						vec2 = Vector2.right * (arena_right - corner_offset) + Vector2.up * (arena_bottom - corner_offset);
						break;
					case 2:
						vec2 = Vector2.right * (arena_left + corner_offset) + Vector2.up * (arena_bottom - corner_offset);
						break;
					case 3:
						vec2 = Vector2.right * (arena_right - corner_offset) + Vector2.up * (arena_top + corner_offset);
						break;
					default:
						vec2 = Vector2.right * (arena_left + corner_offset) + Vector2.up * (arena_top + corner_offset);
						break;
				}
				
				if (ClosestPlayerDistanceSq(vec2) < dist * dist) {
					return RandomCorner(dist * 0.98f);
				}
				
				return vec2;
				
			}
			
			public bool AlternatingBool(int n) {
				// Flips the toggle stored at index n and returns it. Repeated calls with the same
				// n therefore alternate, and the first result is the opposite of the stored
				// starting value.
				alternating[n] = !alternating[n];
				return alternating[n];
			}
						
			public Vector2 RandomUnitVector() {
				
				float angle = UnityEngine.Random.Range(0.0f, DEGREES_360);
				
				return AngleToVector(angle);
				
			}
			
			public Vector2 RandomVectorRange(float d1, float d2) {
				
				// Returns a random direction with a magnitude between d1 and d2, using the same
				// sin / -cos convention as AngleToVector. The drawn angle goes straight into
				// Mathf.Sin and Mathf.Cos, which read it as radians.
				Vector2 vec2 = Vector2.zero;
				
				float deg = UnityEngine.Random.Range(0.0f, DEGREES_360);
				float mag = UnityEngine.Random.Range(d1, d2);
				
				vec2.x = mag * Mathf.Sin(deg);
				vec2.y = mag * -Mathf.Cos(deg);
				
				return vec2;
				
			}
			
			public Vector2 AngleToVector(float angle) {
			
				Vector2 vec2 = Vector2.zero;
				
				// Angle 0 gives (0, -1), and the angle increases toward +x. VectorToAngle gives the
				// angle of the opposite vector: VectorToAngle(AngleToVector(a)) is a + PI, within
				// -PI..PI, so callers add PI or flip the vector.
				vec2.x = Mathf.Sin(angle);
				vec2.y = -Mathf.Cos(angle);
				
				return vec2;
				
			}
			
			public float VectorToAngle(Vector2 vec) {
				// A zero vector gives Atan2(0, 0), which is 0.
				return Mathf.Atan2(-vec.x, vec.y);
			}
			
			// GAME UTILITY FUNCTIONS
			public float PointDistance(Vector2 vec1, Vector2 vec2) {
			
				// Returns the Euclidean distance between the two points.
				Vector2 vec = Vector2.zero;
				
				vec.x = vec1.x - vec2.x;
				vec.y = vec1.y - vec2.y;
				
				return vec.magnitude;
				
			}
			
			public float PointDirection(Vector2 vec1, Vector2 vec2) {
			
				Vector2 vec;
				
				// Returns the angle of the vector from vec2 to vec1 as Atan2(-dy, dx), which is
				// not the AngleToVector convention. A vec1 directly to the right of vec2 gives 0,
				// and a vec1 with only a smaller y gives PI/2.
				vec.x = vec1.x - vec2.x;
				vec.y = vec1.y - vec2.y;
					
				return Mathf.Atan2(-vec.y, vec.x);
				
			}
			
			public float ClampAngle(float a1) {
				
				// clamps between -PI and PI
				
				// a1 = radians
				
				float return_val = a1 % DEGREES_360;
				
				// C# % keeps the sign of a1, so return_val already lies strictly within plus or
				// minus DEGREES_360. A single shift by DEGREES_360 is then enough to bring
				// anything past DEGREES_180 back into range.
				if (return_val > DEGREES_180) {
						return_val -= DEGREES_360;
				}
				else if (return_val < -DEGREES_180) {
						return_val += DEGREES_360;
				}
				
				return return_val;
				
			}
			
			// returns the difference between two angles (already clamped between -180 and 180, to correct issues on arena borders, etc.)
			public float AngleDiff(float a1, float a2) {
				
				float A1 = ClampAngle(a1);
				float A2 = ClampAngle(a2);
				
				// Returns the signed turn from a1 to a2, taking the short way around the circle.
				float A3 = A2 - A1;
				
				// When the raw difference is PI or more in size, A1 moves one full turn toward A2.
				// Example: A1 = 3 and A2 = -3 give a raw difference of -6. A1 becomes 3 - 2π ≈
				// -3.28, and the result is about 0.28, a small positive turn across the ±PI seam.
				if (Mathf.Abs(A3) < DEGREES_180) {
					return A3;
				}
				else {
					if (A1 > A2) {
						A1 -= DEGREES_360;
					}
					else {
						A1 += DEGREES_360;
					}
					
					A3 = A2 - A1;
					return A3;
				}
				
			}
			
			public Vector2 FlipPosition(Vector2 pos) {
				Vector2 vec2 = pos;
				// Mirrors the point across the horizontal line through ARENA_CENTER and keeps x.
				// With a center y of 300, y = 100 becomes 500.
				vec2.y = ARENA_CENTER.y + (ARENA_CENTER.y - vec2.y);
				return vec2;
			}
			
			public void PushNearbyPlayers(Vector2 pos, float range1, float range2, float strength) {
				
				Vector2 vec2;
				
				float dist;
				float dist_per;
				
				// Pushes each live player away from pos. Inside range1 the push is at full
				// strength. Between range1 and range2 it falls off linearly to zero at range2, and
				// beyond range2 there is none. Example: range1 = 10, range2 = 30 and a player at
				// distance 20 give dist_per = 0.5.
				for (int a = 0; a < player_manager.num_players; a++) {
					
					if (player_manager.player[a].alive) {
					
						vec2 = pos - player_manager.player[a].position;
						dist = vec2.magnitude;
						
						if (dist < range2) {
							
							dist_per = Mathf.Min((range2 - dist) / (range2 - range1), 1.0f);
							
							vec2.Normalize();
							// vec2 points from the player toward pos, so the minus sign makes the
							// push outward. A player exactly at pos has a zero vector, which
							// Normalize leaves at zero, so that player gets no push.
							player_manager.player[a].AddMotion( vec2 * -dist_per * strength);
							
						}
						
					}
					
				}
				
			}
			
			public float ClosestPlayerDistanceSq(Vector2 pos) {
				// Finds the nearest player and prefers live ones. A dead player's squared distance
				// carries a 100,000,000 penalty, so a dead player wins only against other dead
				// players or by that margin. Player 0 is the first candidate, and the strict
				// comparison keeps the earlier index on ties. The squared distance is returned
				// without the penalty.
				int return_pos = 0;
				Vector2 return_vec = pos - player_manager.player[0].position;
				
				Vector2 vec2;
				for (int a = 1; a < player_manager.num_players; a++) {
					vec2 = pos - player_manager.player[a].position;
					if (return_vec.SqrMagnitude() + (player_manager.player[return_pos].alive ? 0.0f : 100000000.0f) > vec2.SqrMagnitude() + (player_manager.player[a].alive ? 0.0f : 100000000.0f)) {
						return_pos = a;
						return_vec = vec2;
					}
				}
				return return_vec.SqrMagnitude();
			}
			
			public Vector2 ClosestPlayerPosition(Vector2 pos) {
				// Runs the same search as ClosestPlayerDistanceSq. It stores the winning index in
				// last_close_player and returns that player's position.
				int return_pos = 0;
				Vector2 return_vec = pos - player_manager.player[0].position;
				
				Vector2 vec2;
				for (int a = 1; a < player_manager.num_players; a++) {
					vec2 = pos - player_manager.player[a].position;
					if (return_vec.SqrMagnitude() + (player_manager.player[return_pos].alive ? 0.0f : 100000000.0f) > vec2.SqrMagnitude() + (player_manager.player[a].alive ? 0.0f : 100000000.0f)) {
						return_pos = a;
						return_vec = vec2;
					}
				}
				last_close_player = return_pos;
				return player_manager.player[return_pos].position;
			}
			
			public float ClosestPlayerDistance(Vector2 pos) {
				// Runs the same selection on plain distances, so the dead-player penalty here is
				// 9999 units rather than a squared amount. It sets last_close_player and returns
				// the distance without the penalty.
				int return_pos = 0;
				Vector2 return_vec = pos - player_manager.player[0].position;
				Vector2 vec2;
				
				float return_dist = return_vec.magnitude;
				float vec_dist;
				for (int a = 1; a < player_manager.num_players; a++) {
					vec2 = pos - player_manager.player[a].position;
					vec_dist = vec2.magnitude;
					if (return_dist + (player_manager.player[return_pos].alive ? 0.0f : 9999.0f) > vec_dist + (player_manager.player[a].alive ? 0.0f : 9999.0f)) {
						return_pos = a;
						return_dist = vec_dist;
						return_vec = vec2;
					}
				}
				last_close_player = return_pos;
				return return_dist;
			}
			
			public Player ClosestPlayer(Vector2 pos) {
				// Runs the same squared-distance selection, sets last_close_player and returns the
				// Player object itself.
				int return_pos = 0;
				Vector2 return_vec = pos - player_manager.player[0].position;
				
				Vector2 vec2;
				for (int a = 1; a < player_manager.num_players; a++) {
					vec2 = pos - player_manager.player[a].position;
					if (return_vec.SqrMagnitude() + (player_manager.player[return_pos].alive ? 0.0f : 100000000.0f) > vec2.SqrMagnitude() + (player_manager.player[a].alive ? 0.0f : 100000000.0f)) {
						return_pos = a;
						return_vec = vec2;
					}
				}
				last_close_player = return_pos;
				return player_manager.player[return_pos];
			}
			
			public int CreateExplosion(Vector2 position, float range, float range2, float push, bool counts) {
				
				// Compares against squared radii so that enemies outside range2 cost no square
				// root.
				float range_sq = range * range;
				float range2_sq = range2 * range2;
				
				float dist_sq;
				float dist_diff;
				
				Vector2 vec2 = Vector2.zero;
				
				int num_kills = 0;
				int slot = 0;
				
				for (int a = 0; a < enemy_manager.num_enemies; a++) {
					
					// Enemies are visited through the first num_enemies entries of
					// enemy_manager.sorter, which hold slot indices into enemy_manager.enemy.
					slot = enemy_manager.sorter[a];
					
					vec2 = enemy_manager.enemy[slot].position - position;
					dist_sq = vec2.SqrMagnitude();
					
					if (dist_sq < range_sq) {
						// Enemies closer than range are destroyed, with counts passed through to
						// Destroy. num_kills counts each of them whatever counts is.
						num_kills++;
						enemy_manager.enemy[slot].Destroy(false, counts);
					}
					else if (dist_sq < range2_sq) {
						
						dist_diff = Mathf.Sqrt(dist_sq);
						
						vec2 /= dist_diff;
						
						// dist_diff is 1 at the inner edge and 0 at range2. Example: range = 50,
						// range2 = 150 and an enemy at 100 give 0.5, so recover is 0.5 and the
						// push is half of push times the enemy's exp_push.
						dist_diff = (range2 - dist_diff) / (range2 - range);
						
						enemy_manager.enemy[slot].recover = 1.0f - dist_diff * 1.0f;
						
						enemy_manager.enemy[slot].AddMotionOnce( vec2 * (dist_diff * push * enemy_manager.enemy[slot].exp_push));
					
					}
				}
				
				return num_kills;
				
			}
			
			public int CreateExplosionSoft(Vector2 position, float range, float range2, float dmg, float push, bool counts) {
				
				// Works like CreateExplosion, except that enemies inside range take damage instead
				// of being destroyed. The outer ring gets the same falloff push.
				float range_sq = range * range;
				float range2_sq = range2 * range2;
				
				float dist_sq;
				float dist_diff;
				
				Vector2 vec2 = Vector2.zero;
				
				int num_kills = 0;
				int slot = 0;
				
				for (int a = 0; a < enemy_manager.num_enemies; a++) {
					
					slot = enemy_manager.sorter[a];
					
					vec2 = enemy_manager.enemy[slot].position - position;
					dist_sq = vec2.SqrMagnitude();
					
					if (dist_sq < range_sq) {
					
						dist_diff = Mathf.Sqrt(dist_sq);
						
						vec2 /= dist_diff;
						
						enemy_manager.enemy[slot].recover = 1.0f;
						
						// Damage scales with distance over range, so it is zero at the center and
						// reaches dmg at the edge of range. Example: dmg = 10, range = 40 and an
						// enemy at 20 take 5.
						enemy_manager.enemy[slot].ApplyDamage(dmg * (dist_diff / range), vec2, position, true, push, true);
						
					}
					else if (dist_sq < range2_sq) {
						
						dist_diff = Mathf.Sqrt(dist_sq);
						
						vec2 /= dist_diff;
						
						dist_diff = (range2 - dist_diff) / (range2 - range);
						
						enemy_manager.enemy[slot].recover = 1.0f - dist_diff * 1.0f;
						
						enemy_manager.enemy[slot].AddMotionOnce( vec2 * (dist_diff * push * enemy_manager.enemy[slot].exp_push));
					
					}
				}
				
				return num_kills;
				
			}
			
			public void StunNearbyEnemies(Vector2 position, float range, float strength) {
				
				float range_sq = range * range;
				
				Vector2 vec2 = Vector2.zero;
				float dist_sq;
				float dist_diff;
				
				// Scans every slot up to EnemyManager.MAX_ENEMIES instead of the sorter, and skips
				// dead and stationary enemies.
				for (int a = 0; a < EnemyManager.MAX_ENEMIES; a++) {
					if (enemy_manager.enemy[a].alive && !enemy_manager.enemy[a].stationary) {
					
						vec2 = enemy_manager.enemy[a].position - position;
						dist_sq = vec2.SqrMagnitude();
						
						if (dist_sq < range_sq) {
						
							dist_diff = Mathf.Sqrt(dist_sq);
							
							vec2 /= dist_diff;
							
							// Falloff is 1 at the center and 0 at range. An enemy at half range
							// moves strength/2 away from position.
							dist_diff = (range - dist_diff) / (range);
							
							enemy_manager.enemy[a].AddMotionOnce( vec2 * (strength) * dist_diff);
						
						}
					}
				}
			}
			
			public Vector2 RandomScreenOffset(float offset) {
				
				Vector2 vec2 = Vector2.zero;
				
				// Starts from 0 rather than arena_left or arena_top, insets by offset, and does no
				// player-distance check.
				vec2.x = UnityEngine.Random.Range(0.0f + offset, arena_right - (0.0f + offset));
				vec2.y = UnityEngine.Random.Range(0.0f + offset, arena_bottom - (0.0f + offset));
				
				return vec2;
				
			}
			
			public Vector2 GetGoodRandomPosition(float h, float w, float range) {
				
				Vector2 vec2 = Vector2.zero;
				
				// Insets by w horizontally and h vertically. Each retry lowers range by 5% and
				// measures plain distance through ClosestPlayerDistance, so every attempt also
				// overwrites last_close_player.
				vec2.x = UnityEngine.Random.Range(arena_left + w, arena_right - w);
				vec2.y = UnityEngine.Random.Range(arena_top + h, arena_bottom - h);
				
				if (ClosestPlayerDistance(vec2) < range) {
					return GetGoodRandomPosition(h, w, range * 0.95f);
				}
				
				return vec2;
				
			}
			
			
			public Vector2 CapToArena(Vector2 pos, float buffer) {
				
				Vector2 vec2 = pos;
				
				// Clamps each axis separately into the arena inset by buffer. If buffer exceeds
				// half the span, the first branch wins and the result is the left or top bound.
				if (vec2.x < arena_left + buffer) {
					vec2.x = arena_left + buffer;
				}
				else if (vec2.x > arena_right - buffer) {
					vec2.x = arena_right - buffer;
				}
				
				if (vec2.y < arena_top + buffer) {
					vec2.y = arena_top + buffer;
				}
				else if (vec2.y > arena_bottom - buffer) {
					vec2.y = arena_bottom - buffer;
				}
				
				return vec2;
			
			}
			
			// string stuff
			public string FloatToStringTimeHours(float t) {
				
				// Splits seconds into h:mm:ss, truncating each part. 3725.9 gives 1, 2 and 5, so
				// "1:02:05". Hours are not padded.
				int hours = (int)(t / 3600);

				int mm = (int)(t / 60 - (60 * hours));
				int ss = (int)(t - (60 * mm + 3600 * hours));

				return (hours.ToString() + ":" + (mm < 10 ? "0" : string.Empty) + mm.ToString() + ":" + (ss < 10 ? "0" : string.Empty) + ss.ToString());
			
			}
			
			public string FloatToStringTime(float t) {
				
				// Truncates to m:ss, so 125.7 gives "2:05". Minutes are not capped at 60.
				int mm = (int)(t / 60f);
				int ss = (int)(t - 60 * mm);
				
				return mm.ToString() + ":" + (ss < 10 ? "0" : string.Empty) + ss.ToString();
			
			}
			
			public string FloatToStringTimeTenths(float t) {
				
				int mm = (int)(t / 60f);
				// 65.37 gives mm = 1 and ss = 5.37, then "1:05.3". The pad is decided by ss < 10
				// before the tenths are cut.
				float ss = (t - 60 * mm);
				
				return mm.ToString() + ":" + (ss < 10 ? "0" : string.Empty) + FloatToString1Decimal(ss);
			
			}
			
			public string FloatToString1Decimal(float t) {
				
				// Truncates to tenths instead of rounding, so 2.79 becomes 27 and then "2.7".
				int tenths = (int)(t * 10f);
				
				return (tenths / 10).ToString() + "." + (tenths % 10);
			
			}
			
			public string FloatToString2Decimal(float t) {
				
				// Truncates to hundredths and pads the fraction to two digits, so 3.057 becomes
				// 305, dec = 5, and then "3.05".
				int hundredths = (int)(t * 100f);
				int dec = hundredths % 100;

				return (hundredths / 100).ToString() + "." + (dec < 10 ? "0" : string.Empty) + dec.ToString();
			
			}
			
			public string ConvertToScore(long i) {
				string ret = string.Empty;
				
				// Groups digits in threes with commas, and only the leading group is unpadded.
				// 1234567 gives "1,234,567" and 1005 gives "1,005". Values below 1000, negatives
				// included, fall through to plain ToString.
				if (i >= 1000000000) {
					ret += ((i - (i % 1000000000)) / 1000000000).ToString();
					ret += ",";
					ret += PadThousandString(((i % (1000000000)) - (i % 1000000)) / 1000000);
					ret += ",";
					ret += PadThousandString(((i % (1000000)) - (i % 1000)) / 1000);
					ret += ",";
					ret += PadThousandString((i % 1000));
					return ret;
				}
				else if (i >= 1000000) {
					ret += ((i - (i % 1000000)) / 1000000).ToString();
					ret += ",";
					ret += PadThousandString(((i % (1000000)) - (i % 1000)) / 1000);
					ret += ",";
					ret += PadThousandString((i % 1000));
					return ret;
				}
				else if (i >= 1000) {
					ret += ((i - (i % 1000)) / 1000).ToString();
					ret += ",";
					ret += PadThousandString((i % 1000));
					return ret;
				}
				
				return i.ToString();
				
			}
			
			public string PadThousandString(long i) {
				
				// Left-pads a 0..999 group to three digits, so 7 becomes "007" and 42 becomes
				// "042".
				if (i >= 100) {
					return i.ToString();
				}
				else if (i >= 10) {
					return "0" + i.ToString();
				}
				else {
					return "00" + i.ToString();
				}

			}
			
			public bool GameCenterActive() {
				return false;
			}
			
			public void Initialize() {
				
				timer1 = 0.0f;
				timer2 = 0.0f;

				// GS_BOOTSTRAP lasts a single Update, which then moves to GS_MAIN_MENU.
				game_state = next_game_state = GameState.GS_BOOTSTRAP;
				state_timer = 0.0f;
				sub_state = 0;

				
				Vector2 cam_vec = (Vector2.right * arena_left) + (Vector2.up * arena_top);
				Vector2 cam_vec2 = (Vector2.right * arena_right) + (Vector2.up * arena_bottom);
				
				// The camera bounds span the arena's top-left and bottom-right points. The second
				// argument is ARENA_CENTER scaled by 0.35 when UnityManager.ipad is set and by
				// 0.45 otherwise.
				camera.InitializeCamera(ARENA_CENTER, ARENA_CENTER * (!UnityManager.ipad ? 0.45f : 0.35f), cam_vec, cam_vec2, 0.5f);
				camera.focus = ARENA_CENTER;
				
				wave_num = 1;
				save_scoreboard = false;
				
			}
			
			public void Update() {
				// A handler that sets next_game_state still finishes its own frame, and the new
				// state's handler first runs on the next Update.
				game_state = next_game_state;
				
				// FRAMETIME is Time.deltaTime capped at FRAMETIME_MINIMUM, so a long hitch cannot
				// advance the game by more than that cap in one frame.
				FRAMETIME = Mathf.Min(FRAMETIME_MINIMUM, Time.deltaTime);
				
				if (FRAMETIME > FRAMETIME_TOO_SLOW) {
					slow_frametime = true;
				}
				else {
					slow_frametime = false;
				}
				
				// During unpaused gameplay, slowdown halves time at once. Otherwise
				// slowdown_amount climbs by 0.025 per ideal frame, scaled by the previous
				// FRAMETIME_RATIO, and scales time until it reaches 1. From 0.5 that takes about
				// 20 ideal frames.
				if (slowdown && game_state == GameState.GS_GAMEPLAY && !paused) {
					slowdown_amount = 0.5f;
					FRAMETIME *= slowdown_amount;
				}
				else {
					slowdown_amount = slowdown_amount + 0.025f * FRAMETIME_RATIO;
					if (slowdown_amount < 1.0f) {
						FRAMETIME *= slowdown_amount;
					}
				}
				
				// This is computed after the slowdown scaling, so it measures game-time progress
				// against FRAMETIME_IDEAL.
				FRAMETIME_RATIO = FRAMETIME / FRAMETIME_IDEAL;
				
				achieve_timer = Mathf.Max(0.0f, achieve_timer - FRAMETIME);
			
				input.Update();
				
				UpdateMusicTrack();
				
				switch (game_state) {
					case GameState.GS_BOOTSTRAP:
						next_game_state = GameState.GS_MAIN_MENU;
						break;
					case GameState.GS_MAIN_MENU:
						MainMenuUpdate();
						break;
					case GameState.GS_CHALLENGE_SELECT:
						ChallengeSelectUpdate();
						break;
					case GameState.GS_WAVES_SELECT:
						WaveSelectUpdate();
						break;
					case GameState.GS_ACHIEVEMENTS:
						AchievementsUpdate();
						break;
					case GameState.GS_MORE_GAMES:
						MoreGamesUpdate();
						break;
					case GameState.GS_OPTIONS:
						OptionsUpdate();
						break;
					case GameState.GS_DIFFICULTY_SELECT:
						DifficultySelectUpdate();
						break;
					case GameState.GS_GAMEPLAY:
						GameplayUpdate();
						break;
					case GameState.GS_ENDING:
						EndingUpdate();
						break;
				}
				
				// While paused or in sub_state 10, music fades toward a floor of 0.5 at 2.5 per
				// second. The mouse is locked only during unpaused gameplay.
				if (game_state == GameState.GS_GAMEPLAY) {
						if (paused || sub_state == 10) {
							music_volume = Mathf.Max(0.5f, music_volume - FRAMETIME * 2.5f);
							mouse_locked = false;
						}
						else {
							mouse_locked = true;
						}
				}
				else {
					mouse_locked = false;
				}
				
				camera.Update();
				
				mouse_menu_selection = -1;
				
				if (Input.GetKeyDown(KeyCode.Space)) {
					// The Space key saves a screenshot named from Time.time.
					Application.CaptureScreenshot("ss_" + Time.time.ToString() + ".png", 1);
				}
				
			}
			
			public bool MouseSelectUpdate() {
				// Syncs menu_selection with the hovered item. When count_select is 1 or 2, the
				// hover becomes the selection; otherwise, hovering a different item clears the
				// selection to -1. The method returns true and plays cue 32 only when the
				// selection changes to a valid item. With no hover, the selection is cleared.
				if (mouse_menu_selection != -1) {
					int old_menu_selection = menu_selection;
					
					if (input.count_select > 0 && input.count_select < 3) {
						menu_selection = mouse_menu_selection;
					}
					else if (menu_selection != mouse_menu_selection) {
						menu_selection = -1;
					}
					
					if (old_menu_selection != menu_selection && menu_selection > -1) {
						audio.PlayCue(32);
						return true;
					}
				}
				else {
					menu_selection = -1;
				}
				
				return false;
			}
			
			
			public bool MouseSelectUpdate2() {
				// Applies the same logic to menu_selection2, which the achievements, more-games
				// and options screens use.
				if (mouse_menu_selection != -1) {
					int old_menu_selection = menu_selection2;
					
					if (input.count_select > 0 && input.count_select < 3) {
						menu_selection2 = mouse_menu_selection;
					}
					else if (menu_selection2 != mouse_menu_selection) {
						menu_selection2 = -1;
					}
					
					if (old_menu_selection != menu_selection2 && menu_selection2 > -1) {
						audio.PlayCue(32);
						return true;
					}
				}
				else {
					menu_selection2 = -1;
				}
				
				return false;
			}
			
			public void AchievementsUpdate() {
				
				if (sub_state == 1) {
					MouseSelectUpdate2();
				}
				
				state_timer += FRAMETIME;
				
				// Sub_state 0 builds the menu and moves to 1. In 1, selecting item 0 tears down
				// the UI and moves to 2, while item 11 only plays a cue. State 2 reset state_timer
				// to 0 and adds FRAMETIME before testing, so it returns to the main menu on the
				// next frame.
				switch (sub_state) {
					case 0:
						PlayMusicTrack(0);
						
						ui_manager[0].CreateUIElement(SCREEN_CENTER, UIManager.SORT_HIGH1, UIElementType.ACHIEVEMENT_MENU);
						
						sub_state = 1;
						break;
					case 1:
						
						if (input.PushedSelect(0)) {
						
							switch (menu_selection2) {
								case 0:
									ui_manager[0].DestroyAll();
									
									sub_state = 2;
									state_timer = 0.0f;
									
									audio.PlayCue(AudioCue.MENU_SELECT_MAJOR);
									
									break;
								case 11:
									
									audio.PlayCue(AudioCue.MENU_SELECT_MAJOR);
									break;
							}
						}
						
						break;
					case 2:
						if (state_timer > 0.0f) {
							next_game_state = GameState.GS_MAIN_MENU;
							
							sub_state = 0;
							state_timer = 0.0f;
							
							menu_selection = 0;
						}
						break;
				}
				
				MenuUpdate();
				
			}
			
			public void MoreGamesUpdate() {
				
				if (sub_state == 1) {
					MouseSelectUpdate2();
				}
				
				state_timer += FRAMETIME;
				
				switch (sub_state) {
					case 0:
						
						more_games_version = 0;
						more_games_new = false;
						
						PlayMusicTrack(0);
						
						ui_manager[0].CreateUIElement(SCREEN_CENTER, UIManager.SORT_HIGH1, UIElementType.MORE_GAMES_MENU);
						
						sub_state = 1;
						
						break;
					case 1:
						
						if (input.PushedSelect(10)) {
						
							// Items 0 to 3 open external links and play the load cue. Item 10
							// leaves through sub_state 2.
							switch (menu_selection2) {
								case 0: // bomb cats
									Application.OpenURL("market://details?id=com.example.app1");
									audio.PlayCue(AudioCue.LOAD);
									break;
								case 1: // fireball
									Application.OpenURL("market://details?id=com.example.app2");
									audio.PlayCue(AudioCue.LOAD);
									break;
								case 2: // slydris
									Application.OpenURL("market://details?id=com.example.app3");
									audio.PlayCue(AudioCue.LOAD);
									break;
								case 3: // crush
									Application.OpenURL("market://details?id=com.example.app4");
									audio.PlayCue(AudioCue.LOAD);
									break;
								case 10:
									ui_manager[0].DestroyAll();
									
									sub_state = 2;
									state_timer = 0.0f;
									
									audio.PlayCue(AudioCue.MENU_SELECT_MAJOR);
									break;
								
							}
						}
						
						break;
					case 2:
						if (state_timer > 0.0f) {
							
							// Saves before returning to the main menu.
							SaveToDevice();
							
							next_game_state = GameState.GS_MAIN_MENU;
							
							sub_state = 0;
							state_timer = 0.0f;
							
							menu_selection = 0;
						}
						break;
				}
				
				MenuUpdate();
				
			}
			
			public void MainMenuUpdate() {

				if (sub_state > 0) {
					MouseSelectUpdate();
				}

				Vector2 pos;
				
				state_timer += FRAMETIME;
				
				switch (sub_state) {
					case 0:

						// The title and background elements are created only when they do not
						// already exist.
						pos = SCREEN_CENTER - (Vector2.up * 260.0f);
						
						if (!ui_manager[0].TypeExists(UIElementType.RALVELIA)) {
							ui_manager[0].CreateUIElement(pos, UIManager.SORT_MEDIUM1, UIElementType.RALVELIA);
						}
						
						pos = SCREEN_CENTER - (Vector2.up * 0.0f);
						
						if (!ui_manager[0].TypeExists(UIElementType.FIREBALL)) {
							ui_manager[0].CreateUIElement(pos, UIManager.SORT_LOW3, UIElementType.FIREBALL);
						}
						
						// rate the game?
						if (!rate_the_game_done && rate_the_game_time < achievements.achieve_value[1]) {
							sub_state = 3;
						}
						else {
							sub_state = 1;
						}
						
						pos = SCREEN_CENTER - (Vector2.up * 10.0f);
						
						menu_ui = ui_manager[0].CreateUIElement(pos, UIManager.SORT_MEDIUM1, UIElementType.MAIN_MENU);
						
						// Entering the menu resets the game to one player.
						player_manager.num_players = 1;							
													
						menu_state = 0;
						menu_selection = -1;
						
						PlayMusicTrack(0);
						
						break;
					case 1:
						
						switch (menu_state) {
							case 0:
								if (input.PushedSelect(10)) {
									
									// Items 0 to 4 reset sub_state and state_timer, clear the UI
									// and switch states. Item 10 opens the quit confirmation in
									// sub_state 5 without clearing the UI.
									switch (menu_selection) {
										case 0: // play
											wave_num = 1;
											
											sub_state = 0;
											state_timer = 0.0f;
											
											ui_manager[0].DestroyAll();
											
											next_game_state = GameState.GS_WAVES_SELECT;
											
											audio.PlayCue(AudioCue.MENU_SELECT_MAJOR);
											break;
										case 1: // challenges
											
											challenge = 0;
											
											sub_state = 0;
											state_timer = 0.0f;
											
											ui_manager[0].DestroyAll();
											
											next_game_state = GameState.GS_CHALLENGE_SELECT;
											
											audio.PlayCue(AudioCue.MENU_SELECT_MAJOR);
											break;
										case 2: // achievements
											
											challenge = 0;
											
											sub_state = 0;
											state_timer = 0.0f;
											
											ui_manager[0].DestroyAll();
											
											next_game_state = GameState.GS_ACHIEVEMENTS;
											
											audio.PlayCue(AudioCue.MENU_SELECT_MAJOR);
											break;
										case 3: // options
											
											sub_state = 0;
											state_timer = 0.0f;
											
											ui_manager[0].DestroyAll();
											
											next_game_state = GameState.GS_OPTIONS;
											audio.PlayCue(AudioCue.MENU_SELECT_MAJOR);
											break;
										case 4: // more games
											
											sub_state = 0;
											state_timer = 0.0f;
											
											ui_manager[0].DestroyAll();
											
											next_game_state = GameState.GS_MORE_GAMES;
											audio.PlayCue(AudioCue.MENU_SELECT_MAJOR);
											break;
										case 10:
											sub_state = 5;
											state_timer = 0.0f;
											
											audio.PlayCue(AudioCue.MENU_SELECT_MAJOR);
											break;
									}
									
									
								}
								break;
						}
						break;
					case 2:
						// Sub_state 2 quits once state_timer passes one second.
						if (state_timer > 1.0f) {
							Application.Quit();
						}
						break;
					case 3:
							if (input.PushedSelect(1)) {
								
								switch (menu_selection) {
									case 0:
										rate_the_game_done = true;
										Application.OpenURL("market://details?id=com.example.thisgame");
										SaveToDevice();
										
										menu_selection = -1;
										
										sub_state = 1;
										state_timer = 0.0f;
										
										audio.PlayCue(AudioCue.MENU_SELECT_MAJOR);
										break;
									// The first decline moves rate_the_game_time to 3600. A second
									// decline, made when it already equals 3600, marks the prompt
									// done so it stops appearing.
									case 1:
										if (rate_the_game_time == 3600) {
											rate_the_game_done = true;
										}
										else {
											rate_the_game_time = 3600;
										}
										SaveToDevice();
										
										menu_selection = -1;
										
										sub_state = 1;
										state_timer = 0.0f;
										
										audio.PlayCue(AudioCue.MENU_SELECT_MAJOR);
										break;
								}
								
							}
						break;
					case 5:
							if (input.PushedSelect(10)) {
								
								// In the quit confirmation, item 10 quits and item 0 returns to
								// the main menu in sub_state 1.
								switch (menu_selection) {
									case 10:
										
										menu_selection = -1;
										
										Application.Quit();
										
										audio.PlayCue(AudioCue.MENU_SELECT_MAJOR);
										break;
									case 0:
										
										menu_selection = -1;
										
										sub_state = 1;
										state_timer = 0.0f;
										
										audio.PlayCue(AudioCue.MENU_SELECT_MAJOR);
										break;
									
								}
								
							}
						break;
				}
				
				MenuUpdate();
				
			}
			
			
			
			public int FindFirstName() {
				// Returns the index of the first profile equal to player_name. With no match it
				// returns 0, the same result as a match in the first slot.
				for (int a = 0; a < player_profiles.Length; a++) {
					if (player_name == player_profiles[a]) {
						return a;
					}
				}
				
				return 0;
			}
			
			
			public void OptionsUpdate() {
				
				// Sub_states 1, 4 and 5 are the interactive options pages, and all three share the
				// hover selection in menu_selection2.
				if (sub_state == 1 || sub_state == 4 || sub_state == 5) {
					MouseSelectUpdate2();
				}
				
				Vector2 vec2 = Vector2.zero;
				
				state_timer += FRAMETIME;
				
				// Sub_state 0 builds the options UI and starts page 1 with item 0 selected.
				// Sub_state 2 returns to the main menu on the following frame, once state_timer
				// has grown past 0.
				switch (sub_state) {
					case 0:
						vec2 = SCREEN_CENTER;
							
						menu_ui = ui_manager[0].CreateUIElement(vec2, UIManager.SORT_MEDIUM1, UIElementType.OPTIONS_MENU);
						
						sub_state = 1;
						
						menu_selection2 = 0;
						
						PlayMusicTrack(0);
						
						break;
					case 1:
						OptionsMenuUpdate1();
						
						break;
					
					
					case 2:
						
						if (state_timer > 0.0f) {
							
							next_game_state = GameState.GS_MAIN_MENU;
							
							sub_state = 0;
							state_timer = 0.0f;
						}
						break;
					
					case 4:
						OptionsMenuUpdate2();
						break;
					case 5:
						OptionsMenuUpdate3();
						break;
					
				}
				
				MenuUpdate();
				
			}
			
	}
}
