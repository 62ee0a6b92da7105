/*
 * Runs each ship of an arena shooter: it spawns and fades in, reads the sticks to move and aim,
 * and fires normal, homing, blaster, mine and super shots. It also charges and spends the super
 * meter, then dies and slides back to its spawn point to respawn. PlayerManager owns a fixed array
 * of Player objects. Each frame it calls Player.Update for a live ship or RespawnTransition for a
 * dead one while lives remain. Player.Update runs the fade-in, ProcessInput, MaybeFireMines,
 * UpdateColor, trail particles, invulnerability and the corner check, in that order, and most
 * results land in shared RGame state such as lives, flashes, slowdown, death_filter and UI
 * elements.
 */
using UnityEngine;

namespace Ralvelia {
	/// <summary>
	/// One Player is allocated per slot by PlayerManager and reused across lives. Create or
	/// ActuallyRespawn must run before Update, because Respawn is what resets the timers and
	/// creates the meter UI element that Update and ProcessInput touch.
	/// </summary>
	public class Player : EntityBase
	{
		/// <summary>
		/// Distance from each arena edge inside which WhichCorner counts the ship as being in a
		/// corner. It is also reused as a particle size and explosion radius base.
		/// </summary>
		public const float CORNER_TOLERANCE = 200.0f;
		public const float PLAYER_RANGE_SQ = 1369.0f;

		// Creation parameters
		public int player_num;
		public int quad;

		// Stats
		private const float quick_in  = 0.2f;
		/// <summary>
		/// quick_in and quick_out sum to 1, so SetMoveSpeed's blend of old and target movement is a
		/// weighted average at a frame ratio of 1. quick_in also sets the per-level QUICKEN gain
		/// and the base pitch of the super cue.
		/// </summary>
		private const float quick_out = 0.8f;

		/// <summary>
		/// Blend weights used at a frame ratio of 2 or more; SetMoveSpeed interpolates toward them
		/// between ratios 1 and 2. These also sum to 1.
		/// </summary>
		private const float quick_in2  = 0.35f;
		private const float quick_out2 = 0.65f;

		/// <summary>
		/// Fade-in amount, from 0 to 1 after each spawn. Move speed scales by its cube, so at alpha
		/// 0.5 the ship moves at 12.5% of max_speed.
		/// </summary>
		public float alpha;

		// Upgrades
		public int[] upgrades = new int[10];

		// Visual parameters
		public Color color0;
		/// <summary>
		/// color0 to color3 are copied from the game palette on every UpdateColor call, so values
		/// set on them from elsewhere last only until the next frame.
		/// </summary>
		public Color color;
		public Color color2;
		public Color color3;
		public Vector2 scale;
		public Vector2 scale2;

		/// <summary>
		/// Phase in radians that Update advances and wraps at 2π; pulse_out is its sine remapped to
		/// 0..1.
		/// </summary>
		public float pulse;
		public float pulse_out;

		/// <summary>
		/// Spawn point set by Create. RespawnTransition slides the wreck back here, and
		/// ActuallyRespawn re-creates the ship at it.
		/// </summary>
		public Vector2 origin;

		/// <summary>
		/// Countdown shared by MaybeFire and SuperFire. Each frame it drops by 1.05 ×
		/// FRAMETIME_RATIO and a volley fires at 0, so switching between normal and super fire
		/// carries the remaining count over.
		/// </summary>
		public float refire;
		/// <summary>
		/// Set to 1 on a death that leaves respawning possible, then drained by RespawnTransition.
		/// It drives both the slide back to origin and the shake strength.
		/// </summary>
		public float respawn_timer;

		public bool  super_firing;
		public float super_timer;
		/// <summary>
		/// Super charges, capped at 2. Each super costs 1, and Respawn resets the meter to 1, so a
		/// fresh ship can fire one super at once.
		/// </summary>
		public float super_meter;

		/// <summary>
		/// Invulnerability time left; ApplyDamage ignores hits while it is above 0. During fade-in
		/// it is held at 3 (5 in practice) every frame, so the full span starts only when alpha
		/// reaches 1.
		/// </summary>
		public float inv_timer;

		/// <summary>
		/// Index into game.ui_manager[0].ui_element for this ship's meter. Respawn creates a new
		/// element for each spawn and Destroy fades the current one.
		/// </summary>
		public int meter_ui;

		// Corners
		public int last_corner = -1;
		/// <summary>
		/// Counts consecutive half-second checks spent in the same corner. last_corner starts at
		/// -1, the same value WhichCorner returns when the ship is in no corner.
		/// </summary>
		public int corner_count;
		public float corner_timer = 1.0f;

		// Spawning
		private bool spawn_sound;

		/// <summary>
		/// Where the ship died; RespawnTransition moves the ship from here back to origin.
		/// </summary>
		private Vector2 death_pos;

		/// <summary>
		/// Base speeds chosen by SetMoveSpeed outside chain mode: super_firing_speed while the
		/// super runs, not_firing_speed when there is no aim input and no autofire target, and
		/// normal_speed otherwise.
		/// </summary>
		public float super_firing_speed = 3.0f;
		public float normal_speed = 4.0f;
		public float not_firing_speed = 4.0f;

		/// <summary>
		/// 1 while the super runs and 0 otherwise. UpdateColor sets it and watches for it to change
		/// to trigger the flash.
		/// </summary>
		public int texture_index;
		public float flash;

		/// <summary>
		/// Set by ProcessInput when there is no aim input and autofire is off or has no enemy to
		/// face. It suppresses normal fire and selects not_firing_speed.
		/// </summary>
		public bool not_firing;

		/// <summary>
		/// Indexed by upgrades[(int)UpType.METER]: the super's length in timer units and the meter
		/// gain per FRAMETIME. At level 0 the meter needs 1 / 0.025 = 40 units of FRAMETIME to gain
		/// one charge.
		/// </summary>
		public float[] ballistic_length = new float[]{3, 4, 5};
		public float[] ballistic_recharge = new float[]{.025f, .033f, .040f};
		/// <summary>
		/// Indexed by the super blast tier (0..2) that ProcessInput picks from the BLAST upgrade,
		/// or 2 in chain mode.
		/// </summary>
		public float[] blast_range = new float[]{0, 160, 250};
		public float[] blast_friction = new float[]{0, 0.07f, .042f};
		public int[] blast_particles = new int[]{0, 60, 90};

		/// <summary>
		/// Refire units between volleys, indexed by upgrades[(int)UpType.RAPID]. Since refire drops
		/// by 1.05 per frame at a ratio of 1, a rate of 7 fires about every 6.7 frames and a rate
		/// of 4 about every 3.8.
		/// </summary>
		public float[] refire_rates = new float[]{7f, 5f, 4f};
		/// <summary>
		/// Indexed by the blaster and mine upgrade levels. Both users first check that the level is
		/// above 0, so entry 0 is not read.
		/// </summary>
		public float[] blaster_refire_rates = new float[]{99f, 6f, 4f};
		public float[] mine_refire_rates = new float[]{99f, 25f, 15f};
		/// <summary>
		/// Separate countdowns for the blaster and mines; MaybeFireChain reuses blaster_refire with
		/// a fixed reset of 3.
		/// </summary>
		public float blaster_refire;
		public float mine_refire;

		/// <summary>
		/// The ship starts dead, and nothing runs for it until Create.
		/// </summary>
		public Player(RGame g) { game = g; alive = false; }
		
		/// <summary>
		/// Respawn runs first so the per-life fields are reset, then position, origin and rotation
		/// are set. reset is true only for a new game, so the call from ActuallyRespawn keeps the
		/// upgrades.
		/// </summary>
		public void Create(Vector2 p, float rot, int p_num, bool reset)
		{
			Respawn(p, p_num);

			position = p;
			origin = p;
			rotation = rot;

			// Lets Update play the spawn cue again once the new fade-in becomes visible.
			spawn_sound = false;

			// Only reset upgrades at the beginning of a game.
			if (reset) {
				for (int i = 0; i < 10; ++i)
					upgrades[i] = 0;
			}
		}

		/// <summary>
		/// Resets all per-life state. entity_num mirrors the player number, and alpha 0 starts the
		/// fade-in. inv_timer starts at 1 until the fade-in raises it.
		/// </summary>
		public void Respawn(Vector2 p, int p_num)
		{
			player_num = p_num;
			entity_num = player_num;
			entity_type = EntityType.PLAYER;
			alpha = 0;
			UpdateColor();

			size = 15;

			scale.x = scale.y = .25f;
			scale2.x = scale2.y = .25f;

			// Faces and stops the ship, so SetMoveSpeed's smoothing starts from rest.
			direction = -Vector2.up;
			movement = Vector2.zero;
			speed = 0;

			pulse = 0;
			pulse_out = 0.5f;

			alive = true;
			super_firing = false;

			super_timer = 0;
			inv_timer = 1.0f;

			texture_index = 0;
			flash = 0;

			super_meter = 1;
			respawn_timer = 0;

			meter_ui = game.ui_manager[0].CreateUIElement(RGame.SCREEN_CENTER + Vector2.up * game.TOP_OFFSET,
			                                              8050, UIElementType.BALLISTIC_METER);
		}

		/// <summary>
		/// Kills the ship, then applies shake, death counters, achievement 11, a broken no-death
		/// streak, particles, an explosion and the death cue, and fades this ship's meter UI.
		/// </summary>
		public void Destroy()
		{
			alive = false;

			game.camera.PlayShake(CameraShakeType.STEEP_3, 1f, false);
			
			++game.player_hit_count;
			game.achievements.AchieveAdd(11);
			game.no_death_wave_streak = -1;

			// Explosions
			game.particle_manager.CreateSimple(position, 0, game.C_orange4, game.C_orange5, Vector2.one * CORNER_TOLERANCE, 0, 5f, 1.5f, 42);
			
			game.particle_manager.CreateDotExplosion(position, 100, 0f, 3f, color, color, -.25f, -.1f, 9, 32);
			game.particle_manager.CreateDotExplosion(position, 100, 3f, 4.5f, color, color, -.25f, -.1f, 9, 32);
			
			game.particle_manager.CreateStreakExplosion(position, 120, 3.5f, 9f, color, color2, -.6f, -.3f, Vector2.right * 1.5f + Vector2.up * 30f, 55);
			game.particle_manager.CreateStreakExplosion(position, 80, 3f, 4.5f, color, color2, -.7f, -.3f, Vector2.right * 1.5f + Vector2.up * 30f, 53);

			game.particle_manager.CreateSimpleRandomRot(position, -.06f, -.04f, color0, color2, Vector2.up * 100f + Vector2.right * 50f, 0,
				1.6f + quick_in * game.rand_blend[1], quick_out, 44);
			game.particle_manager.CreateSimpleRandomRot(position, .04f, .06f, color0, color2, Vector2.up * 120f + Vector2.right * 60f, 0,
				1.6f + quick_in * game.rand_blend[1], quick_out, 44);

			game.CreateExplosion(position, 30, 300, 6f, false);

			game.audio.PlayCuePos((int)AudioCueType.PLAYER_DEATH, position);

			// alpha 0 makes the next spawn fade in from nothing.
			alpha = 0;
			game.brightness_overload = 1.0f;
			
			// Saved before RespawnTransition starts moving position.
			death_pos = position;

			// Clean up this alone
			game.ui_manager[0].ui_element[meter_ui].FadeAndDie();

			// Outside sub_state 9 a life is spent. For example, 2 lives become 1 and a 1.0 respawn
			// timer starts, while 0 lives become -1, which stops respawning in
			// PlayerManager.Update and makes Killed report true. In sub_state 9, lives are forced
			// to -1 directly.
			if (game.sub_state != 9) {
				respawn_timer = 1.0f;
				--game.num_lives;
				// death_filter grows by 0.3 per death but never passes 1.
				game.death_filter = Mathf.Min(1.0f, game.death_filter + .3f);

				game.purple_flash = Mathf.Max(game.purple_flash, .5f);
				game.orange_flash = Mathf.Max(game.orange_flash, .7f);
			} else
				game.num_lives = -1;
		}

		/// <summary>
		/// Runs each frame while the ship is dead. The timer drains at half of FRAMETIME, so 1.0
		/// takes 2 units. t eases from 1 to 0 through Hermite, moving the ship from death_pos to
		/// origin. At 0 the ship respawns unless the game is finished, in which case it stays dead
		/// at origin.
		/// </summary>
		public void RespawnTransition()
		{
			respawn_timer = Mathf.Max(0, respawn_timer - RGame.FRAMETIME * 0.5f);

			float t = Mathfx.Hermite(0, 1, respawn_timer);
			position = death_pos * t + origin * (1-t);

			game.CreateExplosion(position, 0f, 100f, 1.5f * RGame.FRAMETIME_RATIO, false);
			// Shake strength follows the timer, fading from 0.4 to 0.
			game.camera.PlayShake(CameraShakeType.POWER_1, respawn_timer * 0.4f, true);

			if (respawn_timer <= 0 && !game.finished) {
				ActuallyRespawn();
			}
		}

		/// <summary>
		/// reset is false, so upgrades carry over. The text lasts 3 and shows the lives left, e.g.
		/// 1 gives "1 LIFE REMAINING" and 0 gives "0 LIVES REMAINING".
		/// </summary>
		public void ActuallyRespawn()
		{
			Create(origin, 0, player_num, false);
			int index = game.ui_manager[0].CreateUIElement(RGame.SCREEN_CENTER - Vector2.up * game.TOP_OFFSET, 8001,
			                                               UIElementType.JUST_TEXT, game.num_lives.ToString()
						 + (game.num_lives != 1 ? " LIVES" : " LIFE") + " REMAINING");
			game.ui_manager[0].ui_element[index].death_timer = 3;
		}
		
		/// <summary>
		/// Order matters: ProcessInput sets speed and movement before MaybeFireMines reads them,
		/// and UpdateColor follows ProcessInput so it sees the current super_firing.
		/// </summary>
		public void Update()
		{
			// While alpha is under 1, invulnerability is refilled every frame and the spawn
			// effects grow with alpha.
			if (alpha < 1) {
				ResetInvuln();

				// spawn_sound limits the cue to once per spawn, and game.sound_player_spawn is
				// shared, so with two ships only a ship that finds it below 1 plays it.
				if (alpha > 0 && !spawn_sound) {
					spawn_sound = true;
					if (game.sound_player_spawn < 1) {
						++game.sound_player_spawn;
						game.audio.PlayCuePos((int)AudioCueType.PLAYER_SPAWN, position);
					}
				}

				// Gains 0.66667 × FRAMETIME per frame, so the fade takes 1.5 units of FRAMETIME;
				// Mathf.Min makes it land exactly on 1.
				alpha = Mathf.Min(1.0f, alpha + 0.66667f * RGame.FRAMETIME);
				game.particle_manager.CreateGradientDebris(position, 1, .5f + 1.5f * alpha, 1f + 2.5f * alpha, color, color2, -.7f, -.5f,
					3, 15, 25, -.001f, .001f, 25 * alpha, 59);
				game.particle_manager.CreateDotExplosionOffset(position, 1, 0f + 1.5f * alpha, 1f + 2.5f * alpha, color, color0, -.2f, -.15f,
					20 * alpha, 8, 32);

				game.particle_manager.CreateSimpleRandomRot(position, -.05f, .05f, color0, color2, Vector2.up * (70 + 60*game.rand_blend[1]) * alpha
				                                            + Vector2.right * (35 + 30*game.rand_blend[1]) * alpha, 0, 
				                                            0.6f + 0.4f * game.rand_blend[1], .4f, 44);

				game.CreateExplosion(position, 0, CORNER_TOLERANCE + 200f * alpha, 1f * alpha * RGame.FRAMETIME_RATIO, false); 

				// alpha equals 1 only on the frame the fade completes, because the outer alpha < 1
				// test fails from then on, so this final burst plays once per spawn.
				if (alpha == 1) {
					game.particle_manager.CreateSimple(position, 0, game.C_orange5, game.C_orange6, Vector2.one * 150, -1, 5f, 1.3f, 42);
					game.particle_manager.CreateDotExplosion(position, 50, .5f, 3.5f, color, color0, -.25f, -.1f, 8, 32);
				}
			}

			// Example: after 10 frames at a ratio of 1, pulse is 2.0 and pulse_out is 0.5 + 0.5
			// sin 2 ≈ 0.95.
			pulse = (pulse + 0.2f * RGame.FRAMETIME_RATIO) % (Mathf.PI * 2f);
			pulse_out = 0.5f + Mathf.Sin(pulse) * .5f;

			ProcessInput();
			MaybeFireMines();

			UpdateColor();

			// Particles
			if (super_firing) {
				game.particle_manager.CreateDotExplosion(position, (!game.slow_frametime ? 2 : 1), .5f, 1.0f,
				                                         game.C_orange5, game.C_red6, -.2f, -.1f, 8, 32);
			} else {
				// Under slow_frametime only one of the two trail emitters runs per frame, chosen
				// by frame_counter_2, which halves the trail particles.
				if (!game.slow_frametime) {
					game.particle_manager.CreateDotExplosion(position, 1, 0f, 0.5f, color2, color, -.2f, -.1f, 7, 32);
					game.particle_manager.CreateDotRandom(position, 1, 2f, 13, color0, color, -.1f, 6, 32);
				} else if (game.frame_counter_2 == 0) {		
					game.particle_manager.CreateDotExplosion(position, 1, 0f, 0.5f, color2, color, -.2f, -.1f, 7, 32);
				} else {
					game.particle_manager.CreateDotRandom(position, 1, 2f, 13, color0, color, -.1f, 6, 32);
				}
			}

			// The timer counts down only here, so it stays frozen while the ship is dead until
			// Respawn sets it again.
			if (inv_timer > 0) {
				inv_timer = Mathf.Max(0, inv_timer - RGame.FRAMETIME);
				if (!game.slow_frametime) {
					game.particle_manager.CreateGradientDebris(position, 1, 0f, .5f, color, color2, -.8f, -.6f, 2.5f, 15, 20, -.001f, .001f, 20, 59);
				}
				game.CreateExplosion(position, 50, 50f, 0f, false);
			}

			// Corners
			CollideWithBorders(false);

			// Practice skips the corner countdown entirely, so no corner reflector spawns there.
			if (!game.practice) {
				corner_timer -= RGame.FRAMETIME;
				if (corner_timer <= 0)
					CornerCheck();
			}
		}

		// 0.5 secs
		public void CornerCheck()
		{
			// Staying in the same corner raises corner_count, and anything else resets it. With a
			// cutoff of 14, the first check records the corner and 14 more (7 of corner_timer)
			// spawn a reflector. The count then drops to 9, so staying put spawns another after 5
			// more checks.
			corner_timer = 0.5f;
			int corner = WhichCorner();
			if (corner == last_corner && corner != -1) {
				// You defeated a corner
				++corner_count;

				if (corner_count >= CornerCutoff()) {
					corner_count = 9;
					game.enemy_manager.SpawnCornerReflector(position);
				}
			}
			else
				corner_count = 0;

			last_corner = corner;
		}

		/// <summary>
		/// Number of checks in a corner before a reflector spawns: 14 up to wave 10, 13 for waves
		/// 11–20, 12 for 21–40, 11 for 41–60 and 10 above. When game.challenge is above -1, wave 41
		/// is used, giving 11.
		/// </summary>
		public int CornerCutoff()
		{
			int wave = game.challenge <= -1 ? game.wave_num : 41;

			if (wave > 60)
				return 10;
			else if (wave > 40)
				return 11;
			else if (wave > 20)
				return 12;
			else if (wave > 10)
				return 13;
			else return 14;
		}

		/// <summary>
		/// Returns 0 near arena_left and arena_top, 1 near arena_left and arena_bottom, 2 near
		/// arena_right and arena_top, 3 near arena_right and arena_bottom, and -1 otherwise. A
		/// corner counts only when the ship is within CORNER_TOLERANCE of both of its edges.
		/// </summary>
		public int WhichCorner()
		{
			if (position.x < game.arena_left + CORNER_TOLERANCE) {
				if (position.y < game.arena_top + CORNER_TOLERANCE) {
					return 0;
				} else if (position.y > game.arena_bottom - CORNER_TOLERANCE) {
					return 1;
				}
			} else if (position.x > game.arena_right - CORNER_TOLERANCE) {
				if (position.y < game.arena_top + CORNER_TOLERANCE) {
					return 2;
				} else if (position.y > game.arena_bottom - CORNER_TOLERANCE) {
					return 3;
				}
			}

			return -1;
		}

		public void ResetInvuln()
		{
			// Update calls this on every fade-in frame, so the timer counts down only after alpha
			// reaches 1.
			inv_timer = game.practice ? 5f : 3f;
		}

		// Color functions
		public void UpdateColor()
		{
			// The flash jumps to 1 when the super starts and to quick_out (0.8) when it ends.
			// Otherwise it decays by 0.5 × FRAMETIME toward 0.6 during the super, and by 1 ×
			// FRAMETIME toward 0 outside it.
			int old_texture = texture_index;

			if (super_firing)
				texture_index = 1;
			else
				texture_index = 0;

			if (old_texture != texture_index) {
				if (texture_index == 1)
					flash = 1.0f;
				else
					flash = quick_out;
			} else {
				if (texture_index == 1)
					flash = Mathf.Max(0.6f, flash - RGame.FRAMETIME * 0.5f);
				else
					flash = Mathf.Max(0.0f, flash - RGame.FRAMETIME * 1.0f);
			}

			color0 = game.C_p1;
			color = game.C_p2;
			color2 = game.C_p3;
			color3 = game.C_p4;
		}

		public void SetMoveSpeed(Vector2 move)
		{
			// Chain mode uses fixed bases of 4 or 4.25. Otherwise the base comes from the speed
			// fields and the QUICKEN level; with QUICKEN 1, normal firing and d_player_move 1,
			// that gives 4 × 0.9 = 3.6.
			if (game.chain_mode)
				max_speed = (!super_firing ? 4.0f : 4.25f) * game.d_player_move;
			else {
				max_speed = !super_firing ? (!not_firing ? normal_speed : not_firing_speed) : super_firing_speed;
				// Each level of upgrades[(int)UpType.QUICKEN] adds quick_in (0.2) to the factor. At level 0 the
				// factor is 0.7, so the ship gets 70% of the base speed.
				max_speed = max_speed * game.d_player_move * (0.7f + upgrades[(int)UpType.QUICKEN] * quick_in);
			}
			// Cubing alpha keeps a fading-in ship nearly still early in the fade.
			Vector2 new_move = move * (max_speed * (alpha * alpha * alpha));

			// lerp is 0 at a frame ratio of 1 and 1 at 2 or more. Both weight pairs sum to 1, so
			// under steady input movement converges on new_move.
			float lerp = Mathf.Clamp01(RGame.FRAMETIME_RATIO - 1f);
			float here_in = Mathf.Lerp(quick_in, quick_in2, lerp);
			float here_out = Mathf.Lerp(quick_out, quick_out2, lerp);

			movement = movement * here_out + new_move * here_in;
		}

		public void ProcessInput()
		{
			// flip_controls swaps the sticks: move normally comes from the left stick and aim from
			// the right.
			Vector2 move = !game.input.flip_controls ? game.input.left_stick_aim : game.input.right_stick_aim;
			not_firing = false;

			Vector2 high_aim = ((!game.input.flip_controls ? game.input.right_stick_on : game.input.left_stick_on) ? (!game.input.flip_controls ? game.input.right_stick_aim : game.input.left_stick_aim) : Vector2.zero);

			if (!game.input.flip_controls ? game.input.right_stick_on : game.input.left_stick_on) {
				Vector2 aim = !game.input.flip_controls ? game.input.right_stick_aim : game.input.left_stick_aim;
				// The aim vector is negated before conversion, matching the π added to targets in
				// SmoothTurnTowardsDirection, so both steering paths use the same angle
				// convention.
				aim.x *= -1; aim.y *= -1;
				rotation = game.VectorToAngle(aim);
			} else if (game.option_autofire) {
				// FindClosestEnemyVec returning Vector2.zero means no target. In that case the
				// ship turns toward its move direction and holds fire; with a target it turns
				// faster during the super.
				Vector2 target = game.enemy_manager.FindClosestEnemyVec(position);

				if (target != Vector2.zero) {
					float cap = 0.6f * RGame.FRAMETIME_RATIO;
					float accel = 0.1f * RGame.FRAMETIME_RATIO;
					if (super_firing) {
						cap = 1.5f * RGame.FRAMETIME_RATIO;
						accel = 0.25f * RGame.FRAMETIME_RATIO;
					}
					SmoothTurnTowardsDirection(cap, accel, target);
	
					high_aim = game.AngleToVector(rotation);
				} else {
					SmoothTurnTowardsDirection(0.6f * RGame.FRAMETIME_RATIO, .1f * RGame.FRAMETIME_RATIO, move);
					high_aim = game.AngleToVector(rotation);
					not_firing = true;
				}
			} else
				not_firing = true;

			// Only fire/charge super if it's enabled
			if (super_firing) {
				// In chain mode the super only sets slowdown and counts down; SuperFire and its
				// shake run only outside chain mode.
				if (!game.chain_mode) {
					SuperFire();
					game.camera.PlayShake(CameraShakeType.STEEP_1, 0.13f, true);
				}
				game.slowdown = true;

				super_timer -= RGame.FRAMETIME;
				if (super_timer < 0) {
					super_firing = false;
					game.particle_manager.CreateDotExplosionOffset(position, 20, 1f, 2.5f, game.C_orange6, game.C_red7, -.25f, -.2f, 20, 8, 32);
				}

				// death_filter climbs toward 0.5 during the super and falls back to 0 outside it.
				game.death_filter = Mathf.Min(game.death_filter + RGame.FRAMETIME * 4.0f, 0.5f);
			} else {
				if (!not_firing) {
					if (game.chain_mode)
						MaybeFireChain();
					else
						MaybeFire();
				}

				game.slowdown = false;

				game.death_filter = Mathf.Max(game.death_filter - RGame.FRAMETIME * 1.0f, 0f);
				// before keeps the whole number of charges, so the cue and UI pulse fire when the
				// meter crosses 1.0 or 2.0, e.g. going from 0.99 to 1.01.
				int before = (int)super_meter;
				// upgrades[(int)UpType.METER] indexes ballistic_recharge and ballistic_length, so it must stay in
				// 0..2. Practice mode charges 20% faster.
				super_meter = Mathf.Min(2.0f, super_meter + 
				                        ballistic_recharge[upgrades[(int)UpType.METER]] * RGame.FRAMETIME *
				                                       (!game.practice ? 1 : 1.2f));
				if ((int)super_meter > before) {
					game.audio.PlayCuePos((int)AudioCueType.METER_UP, position);
					game.ui_manager[0].ui_element[meter_ui].anim_state4 = 1.0f;
				}
			}

			SetMoveSpeed(move);
			// Movement is scaled by FRAMETIME_RATIO here, while speed keeps the unscaled length
			// that MaybeFireMines reads.
			position.x += movement.x* RGame.FRAMETIME_RATIO; position.y += movement.y* RGame.FRAMETIME_RATIO;	

			speed = movement.magnitude;
			// A super needs at least one full charge; otherwise the press gives only the
			// empty-meter feedback.
			if (game.input.button_touch[1] && !super_firing) {
				if (super_meter >= 1.0f) {
					super_firing = true;
					game.slowdown = true;
					// The super lasts 3, 4 or 5 by METER level, or 2 in chain mode.
					super_timer = !game.chain_mode ? ballistic_length[upgrades[(int)UpType.METER]] : 2f;
					--super_meter;
					game.achievements.AchieveAdd(7);

					game.camera.PlayShake(CameraShakeType.STEEP_2, 0.5f, false);
					
					if (game.chain_mode || upgrades[(int)UpType.BLAST] > 0) {
						// In chain mode the largest blast tier (2) is always used. Otherwise
						// upgrades[(int)UpType.BLAST] picks the tier and must stay in 0..2.
						int i = !game.chain_mode ? upgrades[(int)UpType.BLAST] : 2;

						// ipowerful above 1 adds larger rings and an extra dot burst; the damaging
						// explosion call is the same either way.
						if (game.game_manager.ipowerful > 1) {
							game.particle_manager.CreateSimple(position, 0, game.C_orange5, game.C_orange6,
							                                   Vector2.one * (blast_range[i] * 0.4f),
								                               3f, 6f, 1.3f, 41);
							game.particle_manager.CreateSimple(position, 0, game.C_red6, game.C_red7, Vector2.one * (blast_range[i] * 1.1f), -1,
								                               5f, 1.5f, 31);
						} else {
							game.particle_manager.CreateSimple(position, 0, game.C_red6, game.C_orange6, Vector2.one * (blast_range[i] * 0.7f), 0,
								                               5f, 1.3f, 31);
						}
						
						game.particle_manager.CreateStreakExplosion(position, 20, 2f, 6f, game.C_orange6, game.C_red7, -.7f, -.4f,
						                                            Vector2.right * 1.6f + Vector2.up * 30f, 55);
						game.particle_manager.CreateStreakExplosionOffset(position, blast_particles[i], 1f, 4f, game.C_orange6, game.C_red7, -.7f, -.4f,
						                                            Vector2.right * 1.8f + Vector2.up * 30f, blast_range[i], 53);

						if (game.game_manager.ipowerful > 1) {
							game.particle_manager.CreateDotExplosion(position, 20, .5f, 4, game.C_orange6, game.C_red7, -.25f, -.2f, 7, 32);
						}
						game.particle_manager.CreateDotExplosionFriction(position, 40, 14f, 15f, game.C_orange6, game.C_red7, -.3f, -.25f, blast_friction[i], 7, 32);
						game.particle_manager.CreateDotExplosionOffset(position, blast_particles[i], 0f, 2f, game.C_orange6, game.C_red7, -.25f, -.2f, blast_range[i], 7, 32);
						// Called with 1.15× and 1.75× the tier's blast_range, e.g. 184 and 280 at
						// tier 1. The returned count is added to achievement 8.
						int enemies = game.CreateExplosion(position, blast_range[i] * 1.15f, blast_range[i] * 1.75f, 7f, true);
						game.achievements.AchieveAddValue(8, enemies);
					} else {
						game.CreateExplosion(position, 0, blast_range[0] * 0.5f, 7f, false);
					}

					game.purple_flash = Mathf.Max(game.purple_flash, .3f);
					// The flash and cue scale with BLAST level: at level 2 the orange flash floor
					// is 0.5, the pitch argument drops from 0.2 to 0 and the volume rises from
					// 0.75 to 1.0.
					game.orange_flash = Mathf.Max(game.orange_flash, .3f + upgrades[(int)UpType.BLAST] * .1f);

					game.particle_manager.CreateSimple(position, 0, game.C_red5, game.C_orange6, Vector2.one * 30f, 2.5f, 6f, 1.2f, 50);
					game.particle_manager.CreateDotExplosionOffset(position, 25, 1.5f, 3.5f, game.C_orange6, game.C_red7, -.25f, -.2f, 20, 8, 32);
					game.audio.PlayCuePitchedVolume((int)AudioCueType.BALLISTIC, quick_in - .1f * upgrades[(int)UpType.BLAST],
						0.75f + 0.125f * upgrades[(int)UpType.BLAST]);
				} else {
					game.particle_manager.CreateSimple(position, 0, game.C_red4, game.C_orange5, Vector2.one * 20, 1.5f, 5f, 1f, 32);
					game.camera.PlayShake(CameraShakeType.STEEP_1, .3f, false);
					game.audio.PlayCuePos((int)AudioCueType.METER_EMPTY, position);
				}
			}
			
		}

		public void SmoothTurnTowardsDirection(float cap, float accel, Vector2 dir)
		{
			// How far until we're done
			float target = game.VectorToAngle(dir) + Mathf.PI;
			// Turns by a fraction accel of the remaining angle, capped at cap radians per call;
			// e.g. 1.0 rad off with accel 0.1 turns 0.1, under a cap of 0.6. The C# % keeps the
			// sign, so rotation can end up negative.
			float diff = game.AngleDiff(target, rotation);
			diff *= accel;
			
			// Cap our rotation speed
			if (diff < -cap)
				diff = -cap;
			else if (diff > cap)
				diff = cap;
			
			// Go!
			rotation = (rotation - diff) % (Mathf.PI * 2);
		}

		public int UsedUpgradeSlots()
		{
			// Sums the levels of all 10 slots, e.g. levels 2, 1 and 1 use 4 slots.
			int slots = 0;
			for (int i = 0; i < upgrades.Length; ++i)
				slots += upgrades[i];
			return slots;
		}

		public int GetUpgradeValue(int slot)
		{
			return upgrades[slot];
		}

		public void ApplyDamage()
		{
			// Hits during fade-in or invulnerability, or on a dead ship, do nothing.
			if (alive && inv_timer <= 0) {
				Destroy();
			}
		}

		public void MaybeFire()
		{
			// Refire counts down in frame-ratio units. refire_rates[upgrades[(int)UpType.RAPID]] means upgrades[(int)UpType.RAPID]
			// must stay in 0..2.
			refire -= 1.05f * RGame.FRAMETIME_RATIO;
			if (refire <= 0) {
				// Each volley fires four shots: two from a point 4 units to one side and two from
				// 4 units to the other, each pair with an inner and an outer angle offset. HOMING
				// levels 1 and 2 both switch the shots to homing.
				ProjectileType type;
				switch (upgrades[(int)UpType.HOMING]) {
					case 1:	type = ProjectileType.HOMING; break;
					case 2:	type = ProjectileType.HOMING; break;
					default: type = ProjectileType.NORMAL; break;
				}
				
				Vector2 right = game.AngleToVector(rotation + Mathf.PI/2) * 4;
				game.projectile_manager.CreatePlayerProjectile(position + right, rotation + Random.Range(.25f, .30f), type, 1, this);
				game.projectile_manager.CreatePlayerProjectile(position + right, rotation + Random.Range(.0625f, .125f), type, .4f, this);
				game.projectile_manager.CreatePlayerProjectile(position - right, rotation - Random.Range(.0625f, .125f), type, -.4f, this);
				game.projectile_manager.CreatePlayerProjectile(position - right, rotation - Random.Range(.25f, .30f), type, -1, this);
				
				game.audio.PlayCuePos((int)AudioCueType.PLAYER_SHOOT, position);
				refire = refire_rates[upgrades[(int)UpType.RAPID]];
			}
			
			// Figure out if you blast out backwards
			if (upgrades[(int)UpType.BLASTER] > 0) {
				blaster_refire -= 1.05f * RGame.FRAMETIME_RATIO;
				if (blaster_refire <= 0) {
					ProjectileType type = ProjectileType.BLASTER;
					// Level 2 widens the random spread from ±0.08 to ±0.12 rad and shortens the
					// wait from 6 to 4.
					switch (upgrades[(int)UpType.BLASTER]) {
						case 1:	game.projectile_manager.CreatePlayerProjectile(position, rotation + Random.Range(-.08f, .08f), type, 0, this); break;
						case 2:	game.projectile_manager.CreatePlayerProjectile(position, rotation + Random.Range(-.12f, .12f), type, 0, this); break;
					}
					game.audio.PlayCuePos((int)AudioCueType.BLASTER, position);
					// Index 0 (99) is never used here, because this block only runs when
					// upgrades[(int)UpType.BLASTER] > 0.
					blaster_refire = blaster_refire_rates[upgrades[(int)UpType.BLASTER]];
				}
			}
		}

		public void MaybeFireMines()
		{
			if (game.chain_mode) return;

			if (upgrades[(int)UpType.MINES] > 0) {
				// This factor makes the countdown follow speed: at speed 0 it is 0 and no mines
				// drop, and at speed 3 it is 0.5, so the countdown runs at half rate. Mines
				// inherit 40% of the ship's movement.
				float cleanup = Mathf.Clamp(0, speed / 6f, 1f);
				mine_refire -= 1.05f * cleanup * RGame.FRAMETIME_RATIO;
				if (mine_refire <= 0) {
					ProjectileType type = ProjectileType.MINE;
					switch (upgrades[(int)UpType.MINES]) {
						case 1: case 2:	game.projectile_manager.CreatePlayerMine(position, movement * .4f, type, this); break;
					}
					game.audio.PlayCuePos((int)AudioCueType.P_MINE, position);
					mine_refire = mine_refire_rates[upgrades[(int)UpType.MINES]];
				}
			}
		}

		public void MaybeFireChain()
		{
			// The chain-mode volley fires three blaster shots in left, centre and right cones
			// every 3 refire units, about every 2.9 frames at a ratio of 1, regardless of
			// upgrades.
			blaster_refire -= 1.05f * RGame.FRAMETIME_RATIO;
			if (blaster_refire <= 0) {
				ProjectileType type = ProjectileType.BLASTER;
				game.projectile_manager.CreatePlayerProjectile(position, rotation + Random.Range(-.35f, -.1f), type, 0, this);
				game.projectile_manager.CreatePlayerProjectile(position, rotation + Random.Range(-.2f, .2f), type, 0, this);
				game.projectile_manager.CreatePlayerProjectile(position, rotation + Random.Range(.1f, .35f), type, 0, this);
				game.audio.PlayCuePos((int)AudioCueType.BLASTER, position);
				blaster_refire = 3f;
			}
		}

		public void AddSuperMeter(float amount)
		{
			// Applies the same 2-charge cap and 20% practice boost as passive charging. The meter
			// UI pulses even when the cap leaves the value unchanged.
			super_meter = Mathf.Min(2.0f, super_meter + amount * (!game.practice ? 1 : 1.2f));
			game.ui_manager[0].ui_element[meter_ui].anim_state4 = 1.0f;
		}

		public void SuperFire()
		{
			// The BLAST level picks the spread: 3 shots by default, 4 for MEDIUM and 5 for LARGE,
			// with side shots offset 5 or 10 units. The wait is a fixed 3 on the refire that
			// MaybeFire also uses.
			refire -= 1.05f * RGame.FRAMETIME_RATIO;
			if (refire <= 0) {
				ProjectileType type;
				Vector2 right = Vector2.zero;
				type = ProjectileType.BALLISTIC;
				right = game.AngleToVector(rotation + Mathf.PI/2) * 5;
				switch (upgrades[(int)UpType.BLAST]) {
				case (int)BlastSizeUpgrade.MEDIUM:
					game.projectile_manager.CreatePlayerProjectile(position + right, rotation + Random.Range(.2f, .45f), type, 1, this);
					game.projectile_manager.CreatePlayerProjectile(position, rotation + Random.Range(-.05f, .25f), type, 0, this);
					game.projectile_manager.CreatePlayerProjectile(position, rotation + Random.Range(-.25f, .05f), type, 0, this);
					game.projectile_manager.CreatePlayerProjectile(position - right, rotation - Random.Range(.2f, .45f), type, -1, this);
					break;
				case (int)BlastSizeUpgrade.LARGE:
					game.projectile_manager.CreatePlayerProjectile(position + right*2, rotation + Random.Range(.3f, .55f), type, 1, this);
					game.projectile_manager.CreatePlayerProjectile(position + right, rotation + Random.Range(.1f, .35f), type, 1, this);
					game.projectile_manager.CreatePlayerProjectile(position, rotation + Random.Range(-.15f, .15f), type, 0, this);
					game.projectile_manager.CreatePlayerProjectile(position - right, rotation - Random.Range(.1f, .35f), type, -1, this);
					game.projectile_manager.CreatePlayerProjectile(position - right*2, rotation - Random.Range(.3f, .55f), type, -1, this);
					break;
				default:
					game.projectile_manager.CreatePlayerProjectile(position + right, rotation + Random.Range(.1f, .35f), type, 1, this);
					game.projectile_manager.CreatePlayerProjectile(position, rotation + Random.Range(-.15f, .15f), type, 0, this);
					game.projectile_manager.CreatePlayerProjectile(position - right, rotation - Random.Range(.1f, .35f), type, -1, this);
					break;
				}
				
				game.audio.PlayCuePos((int)AudioCueType.MARINE, position);
				refire = 3f;
			}
		}
	}
	
	/// <summary>
	/// Allocates all MAX_PLAYERS ships up front. num_players (1 by default) limits which ships are
	/// created, updated or exploded, and must not exceed MAX_PLAYERS.
	/// </summary>
	public class PlayerManager
	{
		public Player[] player;
		public static int MAX_PLAYERS = 2;

		public RGame game;
		public int num_players = 1;

		public PlayerManager(RGame g)
		{
			game = g;
			player = new Player[MAX_PLAYERS];
			for (int i = 0; i < MAX_PLAYERS; ++i) {
				player[i] = new Player(game);
			}
		}

		public void DestroyAll()
		{
			// Marks every slot dead with no effects and no life lost, unlike ExplodeAll and
			// Destroy, which run Player.Destroy on live active ships.
			for (int i = 0; i < MAX_PLAYERS; ++i)
				player[i].alive = false;
		}

		public void ExplodeAll()
		{
			for (int i = 0; i < num_players; ++i) {
				if (player[i].alive)
					player[i].Destroy();
			}
		}

		public void MakeInvulnerable()
		{
			// Replaces the timer with 0.1 on live ships, even when more time was left.
			for (int i = 0; i < num_players; ++i) {
				if (player[i].alive)
					player[i].inv_timer = .1f;
			}
		}

		public Vector2 GetCenter()
		{
			// Always player 0, even with two players.
			return player[0].position;
		}

		public void CreatePlayers(Vector2 p, float rot, bool reset)
		{
			// With two players, the ships start 30 units left and right of p.
			if (num_players == 2) {
				player[0].Create(p - Vector2.right * 30, rot, 0, reset);
				player[1].Create(p + Vector2.right * 30, rot, 1, reset);
			} else
				player[0].Create(p, rot, 0, reset);
		}
			

		public void Update()
		{
			// Live ships update; dead ones take the respawn path only while num_lives is above -1.
			// In sub_states 9 and 10, the first dead ship sets num_lives to -1, so later frames
			// skip respawning for every ship.
			for (int i = 0; i < num_players; ++i) {
				if (player[i].alive) {
					player[i].Update();
				} else {
					// -1 means no respawning, so don't respawn in those
					// since it can get staggered between players.
					if (game.num_lives > -1) {
						// Plus, we're just going to finish naturally, so don't go through the respawning either.
						if (game.sub_state == 9 || game.sub_state == 10) {
							game.num_lives = -1;
							player[i].respawn_timer = Mathf.Max(0, player[i].respawn_timer - RGame.FRAMETIME * 0.25f);
						} else
							player[i].RespawnTransition();
					}
				}
			}
		}

		public bool Killed()
		{
			// Checks only player 0: the game counts as lost when it is dead and num_lives is below
			// 0.
			if (!player[0].alive && game.num_lives < 0) {
				return true;
			}
			return false;
		}

		public void Destroy()
		{
			for (int i = 0; i < num_players; ++i) {
				if (player[i].alive)
					player[i].Destroy();
			}
		}
	}
}
