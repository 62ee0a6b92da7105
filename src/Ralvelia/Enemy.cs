/*
 * Models one reusable enemy. The constructor leaves it dead, and Create revives it with a
 * type-specific set of speed, size, health, colours, score and spawn effects. Destroy retires it
 * with sound, particles and scoring, and for meteors it also spawns four child enemies. Update
 * ramps fade-in and recovery, then MaybeMove calls the per-type steering helpers and hands off to
 * UpdateMotionComplex. Most steering helpers refresh the cached target_dir, target_dist_sq and
 * target_mod only when game.frame_counter_2 equals enemy_num % 2, and reuse the cached values
 * otherwise. ApplyDamage and PushEnemies resolve shots and crowding through the spatial cells, and
 * contact with the closest player goes through CollideWithPlayer.
 */
using UnityEngine;

namespace Ralvelia
{
    /// <summary>
    /// Hit tests compare squared distances against squared radii (proj_size_sq,
    /// player_collide_size_sq), so no square root is needed on the common path.
    /// </summary>
    public class Enemy : EntityBase
    {
        /// <summary>
        /// Base sprite scale shared by several types; SWARM also uses it each frame as the rest
        /// size for its speed-based stretch.
        /// </summary>
        public const float ENEMY_SCALE = 0.55f;
        public int enemy_num;
        public int texture_index;
        public int texture_index2;
        public int texture_index3;
        /// <summary>
        /// Opacity from 0 to 1 during fade-in; it also gates player damage, which only happens once
        /// alpha exceeds 0.99.
        /// </summary>
        public float alpha;
        public Color color;
        public Color color2;
        public Color color3;
        public Color color4;
        public Color color5;
        public Vector2 scale;
        public bool fade_in;
        /// <summary>
        /// Per-enemy phase in radians, so enemies of the same type pulse out of step.
        /// </summary>
        public float pulse_offset;
        /// <summary>
        /// Sine-driven value kept in [0, 1] by Update; PulseScale maps it onto a size range.
        /// </summary>
        public float pulse_out;
        public bool spawn_effects;
        public Vector2 spawn_position;
        public float exp_modifier;
        /// <summary>
        /// Squared radius for projectile hits. For every type except REFLECTOR it equals (size + 5)
        /// squared, e.g. MINI size 10 gives 225.
        /// </summary>
        public float proj_size_sq;
        /// <summary>
        /// Squared radius for touching a player. For every type except REFLECTOR it equals (size +
        /// 3) squared, e.g. SWARM size 15 gives 324.
        /// </summary>
        public float player_collide_size_sq;
        /// <summary>
        /// Full top speed after difficulty scaling; during fade-in max_speed is rebuilt from this
        /// times alpha.
        /// </summary>
        public float real_max_speed;
        public EnemyType type;
        public float hp;
        public int score;
        public float timer;
        public float avoidance;
        public bool stationary;
        public float randomizer;
        /// <summary>
        /// Ramps toward 1 after fade-in and multiplies several steering strengths, so an enemy
        /// steers weakly right after spawning.
        /// </summary>
        public float recover;
        public float shot_push;
        public float exp_push;
        public float exp_shake;
        public bool shielder;
        public bool invulnerable;
        public Vector2 target_dir;
        public Vector2 target_dir_normal;
        public float target_dist;
        public float target_dist_sq;
        public float target_rot;
        /// <summary>
        /// Accumulates FRAMETIME_RATIO so the charging BULLET emits a trail particle about every
        /// 2.5 ratio units instead of every frame.
        /// </summary>
        public float frame_effect;
        /// <summary>
        /// Steering weight from 0 to 1 computed from distance on refresh frames and reused on the
        /// frames in between.
        /// </summary>
        public float target_mod;
        public Player target_player;
        public bool shielded;
        public bool reflective;
        /// <summary>
        /// Per-type toggle: BULLET uses it for charging versus aiming, SPINNER for which end the
        /// next creeper spawns from.
        /// </summary>
        public bool alternate = true;
        /// <summary>
        /// Hit flash, set to 1 on a damaging hit and decayed by Update at 0.08 per frame ratio,
        /// about 13 updates at ratio 1.
        /// </summary>
        public float flash;

        /// <summary>
        /// Builds an inactive pool slot; Create must be called before the enemy takes part in play.
        /// </summary>
        public Enemy(RGame g)
        {
            game = g;
            alive = false;
        }

        /// <summary>
        /// Reinitialises this slot as a live enemy. Shared defaults come first and the type switch
        /// overrides them. Afterwards, scale, colour, speed and health are adjusted for the atlas,
        /// difficulty and practice mode, and spawn particles play when requested. With instant
        /// true, MINI and CREEPER start already moving, without spawn particles.
        /// </summary>
        public void Create(Vector2 p, int e_num, float rot, EnemyType t, bool instant)
        {
            enemy_num = e_num;
            entity_num = enemy_num;
            entity_type = EntityType.ENEMY;
            spawn_position = p;
            position = p;
            // Registers in the spatial cell right after position is set, so cell-based checks by
            // other entities can find this enemy.
            AddToCell();
            alpha = 0f;
            type = t;
            direction = Vector2.zero;
            movement = Vector2.zero;
            speed = 0f;
            fade_in = true;
            rotation = rot;
            pulse_out = 0f;
            scale.x = 0.3f;
            scale.y = 0.3f;
            stationary = false;
            max_speed = 0f;
            deceleration = 0.01f;
            avoidance = 0.025f;
            recover = 0f;
            size = 5f;
            proj_size_sq = 30f;
            player_collide_size_sq = 5f;
            exp_modifier = 1f;
            // Random phase in [0, 2π) so pulsing differs between enemies.
            pulse_offset = UnityEngine.Random.Range(0f, 2f * Mathf.PI);
            shielded = false;
            reflective = false;
            shielder = false;
            invulnerable = false;
            exp_push = 1f;
            exp_shake = 0f;
            shot_push = 0.4f;
            texture_index3 = 12;
            alive = true;
            spawn_effects = true;
            // Every case below sets its own texture indices, scale, radii, speed range, colours,
            // hp and score; unlisted types keep the defaults above.
            switch (type)
            {
                // BULLET starts invulnerable and aiming (alternate false). Its timer of 2 to 4
                // seconds counts down in MaybeMove before it switches to charging.
                case EnemyType.BULLET:
                    texture_index = 0;
                    texture_index2 = 1;
                    texture_index3 = 0;
                    scale.y = 0.66f;
                    scale.x = 0.6325f;
                    size = 18f;
                    proj_size_sq = 529f;
                    player_collide_size_sq = 441f;
                    max_speed = UnityEngine.Random.Range(5f, 6.5f);
                    deceleration = 0.005f;
                    avoidance = 0.02f;
                    color = game.C_gray1;
                    color2 = game.C_gray4;
                    color3 = game.C_eB;
                    color4 = game.C_eB0;
                    hp = 100f;
                    exp_modifier = 2f;
                    rotation = UnityEngine.Random.Range(0f, 2f * Mathf.PI);
                    timer = UnityEngine.Random.Range(2f, 4f);
                    spawn_effects = true;
                    invulnerable = true;
                    alternate = false;
                    exp_push = 0.75f;
                    // Score depends on game.chain_mode: 1200 in chain mode, 2500 otherwise.
                    score = (game.chain_mode ? 1200 : 2500);
                    exp_shake = 1f;
                    break;

                // SWARM is the only type that sets rotation to 0 and turns off spawn particles;
                // its rotation is later recomputed from its direction of travel.
                case EnemyType.SWARM:
                    texture_index = 16;
                    texture_index2 = 17;
                    texture_index3 = 12;
                    scale.x = (scale.y = ENEMY_SCALE);
                    size = 15f;
                    proj_size_sq = 400f;
                    player_collide_size_sq = 324f;
                    max_speed = UnityEngine.Random.Range(2.5f, 4f);
                    deceleration = 0.01f;
                    avoidance = 0.1f;
                    color = game.C_black;
                    color2 = game.C_white5;
                    color3 = game.C_eG;
                    color4 = game.C_eG0;
                    hp = 15f;
                    exp_modifier = 1f;
                    rotation = 0f;
                    spawn_effects = false;
                    shot_push = 0.8f;
                    score = 150;
                    break;

                // METEOR drifts along a fixed target_dir chosen from its random rotation;
                // CollideReaction replaces target_dir when it bounces.
                case EnemyType.METEOR:
                    texture_index = 4;
                    texture_index2 = 5;
                    texture_index3 = 2;
                    scale.x = (scale.y = 0.6875f);
                    size = 20f;
                    proj_size_sq = 625f;
                    player_collide_size_sq = 529f;
                    max_speed = UnityEngine.Random.Range(1f, 1.5f);
                    deceleration = 0.01f;
                    avoidance = 0.05f;
                    color = game.C_black;
                    color2 = game.C_gray5;
                    color3 = game.C_eH;
                    color4 = game.C_eH0;
                    hp = 60f;
                    exp_modifier = 2f;
                    rotation = UnityEngine.Random.Range(0f, 2f * Mathf.PI);
                    spawn_effects = true;
                    target_dir = game.AngleToVector(rotation);
                    exp_push = 0.5f;
                    score = 300;
                    exp_shake = 0f;
                    break;

                // MINI also moves along target_dir; meteors spawn MINI children when they die.
                case EnemyType.MINI:
                    texture_index = 8;
                    texture_index2 = 9;
                    texture_index3 = 4;
                    scale.x = (scale.y = 0.366663f);
                    size = 10f;
                    proj_size_sq = 225f;
                    player_collide_size_sq = 169f;
                    max_speed = UnityEngine.Random.Range(2f, 3f);
                    deceleration = 0.01f;
                    avoidance = 0.02f;
                    color = game.C_black;
                    color2 = game.C_gray5;
                    color3 = game.C_eH;
                    color4 = game.C_eH0;
                    hp = 10f;
                    exp_modifier = 0.75f;
                    rotation = UnityEngine.Random.Range(0f, 2f * Mathf.PI);
                    target_dir = game.AngleToVector(rotation);
                    // Instant MINI skips fade-in (alpha 1) and starts with recover 0.75 at half
                    // its top speed. That speed is taken before the d_enemy_move scaling below, so
                    // with max_speed 2.4 it starts at 1.2.
                    if (instant)
                    {
                        alpha = 1f;
                        recover = 0.75f;
                        speed = max_speed * 0.5f;
                        direction = target_dir;
                        movement = direction * speed;
                        spawn_effects = false;
                    }
                    else
                    {
                        spawn_effects = true;
                    }
                    score = 50;
                    shot_push = 1f;
                    break;

                // MINE has a fixed max_speed of 3; its MaybeMove case only spins it and checks
                // player contact.
                case EnemyType.MINE:
                    texture_index = 6;
                    texture_index2 = 7;
                    texture_index3 = 3;
                    scale.x = (scale.y = 0.5775f);
                    size = 16f;
                    proj_size_sq = 441f;
                    player_collide_size_sq = 361f;
                    max_speed = 3f;
                    deceleration = 0.015f;
                    avoidance = 0.15f;
                    color = game.C_black;
                    color2 = game.C_white5;
                    color3 = game.C_eI;
                    color4 = game.C_eI0;
                    hp = 40f;
                    exp_modifier = 1f;
                    rotation = UnityEngine.Random.Range(0f, 2f * Mathf.PI);
                    spawn_effects = false;
                    timer = UnityEngine.Random.Range(5f, 10f);
                    exp_push = 0.15f;
                    score = 200;
                    shot_push = 0.7f;
                    break;

                // REFLECTOR is the only type that sets reflective, which ApplyDamage uses to block
                // shots arriving from its front; it starts facing by ClosestPlayerAngle, which
                // needs position set above.
                case EnemyType.REFLECTOR:
                    texture_index = 10;
                    texture_index2 = 11;
                    texture_index3 = 9;
                    scale.y = 0.5225f;
                    scale.x = ENEMY_SCALE;
                    size = 16f;
                    proj_size_sq = 484f;
                    player_collide_size_sq = 324f;
                    max_speed = UnityEngine.Random.Range(1f, 1.5f);
                    deceleration = 0.05f;
                    avoidance = 0.07f;
                    color = game.C_black;
                    color2 = game.C_white5;
                    color3 = game.C_eF;
                    color4 = game.C_eF0;
                    hp = 30f;
                    exp_modifier = 1.75f;
                    rotation = ClosestPlayerAngle();
                    reflective = true;
                    spawn_effects = true;
                    score = 1000;
                    shot_push = 0.6f;
                    break;

                // SHIELD sets shielder and has the largest exp_modifier (2.5), so its death uses
                // the biggest explosion counts.
                case EnemyType.SHIELD:
                    texture_index = 12;
                    texture_index2 = 13;
                    texture_index3 = 10;
                    scale.x = (scale.y = 0.715f);
                    size = 21f;
                    proj_size_sq = 676f;
                    player_collide_size_sq = 576f;
                    max_speed = UnityEngine.Random.Range(2f, 3f);
                    deceleration = 0.03f;
                    avoidance = 0.05f;
                    color = game.C_black;
                    color2 = game.C_white5;
                    color3 = game.C_eE;
                    color4 = game.C_eE0;
                    hp = 80f;
                    exp_modifier = 2.5f;
                    rotation = UnityEngine.Random.Range(0f, 2f * Mathf.PI);
                    spawn_effects = true;
                    shielder = true;
                    exp_push = 0.5f;
                    score = 2500;
                    exp_shake = 0.8f;
                    break;

                // SPINNER drops creepers on a timer in MaybeMove, alternating between its front
                // and back.
                case EnemyType.SPINNER:
                    texture_index = 14;
                    texture_index2 = 15;
                    texture_index3 = 11;
                    scale.y = 0.6875f;
                    scale.x = 0.66f;
                    size = 19f;
                    proj_size_sq = 576f;
                    player_collide_size_sq = 484f;
                    max_speed = UnityEngine.Random.Range(1f, 1.5f);
                    deceleration = 0.01f;
                    avoidance = 0.05f;
                    color = game.C_black;
                    color2 = game.C_white5;
                    color3 = game.C_eC;
                    color4 = game.C_eC0;
                    hp = 60f;
                    exp_modifier = 2f;
                    rotation = UnityEngine.Random.Range(0f, 2f * Mathf.PI);
                    spawn_effects = true;
                    exp_push = 0.75f;
                    score = 750;
                    exp_shake = 0.5f;
                    shot_push = 0.4f;
                    break;

                // CREEPER spawned instantly keeps its current rotation and starts at alpha 0.1
                // with half speed. A normal spawn starts still and faces the closest player's
                // angle.
                case EnemyType.CREEPER:
                    texture_index = 2;
                    texture_index2 = 3;
                    texture_index3 = 1;
                    scale.x = 0.46750003f;
                    scale.y = 0.495f;
                    size = 13f;
                    proj_size_sq = 324f;
                    player_collide_size_sq = 256f;
                    max_speed = UnityEngine.Random.Range(2f, 2.5f);
                    deceleration = 0.004f;
                    avoidance = 0.03f;
                    color = game.C_black;
                    color2 = game.C_white5;
                    color3 = game.C_eD;
                    color4 = game.C_eD0;
                    hp = 10f;
                    exp_modifier = 0.75f;
                    if (instant)
                    {
                        alpha = 0.1f;
                        recover = 0.5f;
                        speed = max_speed * 0.5f;
                        spawn_effects = false;
                    }
                    else
                    {
                        // speed 0 here makes the movement computed below zero as well.
                        speed = 0f;
                        rotation = ClosestPlayerAngle();
                        spawn_effects = true;
                    }
                    // Both creeper paths share this: heading and initial movement follow rotation,
                    // so an instant creeper leaves along the spinner's facing.
                    target_dir = game.AngleToVector(rotation);
                    direction = target_dir;
                    movement = direction * speed;
                    score = 100;
                    shot_push = 0.6f;
                    break;

                // WHIRLY orbits through MoveCircular while being pulled toward the player in
                // MaybeMove.
                case EnemyType.WHIRLY:
                    texture_index = 18;
                    texture_index2 = 19;
                    texture_index3 = 13;
                    scale.x = (scale.y = 0.5225f);
                    size = 14f;
                    proj_size_sq = 361f;
                    player_collide_size_sq = 289f;
                    max_speed = UnityEngine.Random.Range(2.5f, 3f);
                    deceleration = 0.03f;
                    avoidance = 0.05f;
                    color = game.C_black;
                    color2 = game.C_white5;
                    color3 = game.C_eL;
                    color4 = game.C_eL0;
                    hp = 25f;
                    exp_modifier = 1f;
                    rotation = UnityEngine.Random.Range(0f, 2f * Mathf.PI);
                    spawn_effects = true;
                    score = 250;
                    shot_push = 0.5f;
                    break;

                default:
                    break;
            }
            // Type scales are factors applied to the size of atlas entry 21, so every type is
            // scaled against the same reference sprite.
            scale.x *= game.atlas_sprite_size_b[21].x;
            scale.y *= game.atlas_sprite_size_b[21].y;
            // color5 sits halfway between the type colour color3 and C_white6 and is used for
            // brighter explosion particles.
            color5 = Color.Lerp(color3, game.C_white6, 0.5f);
            // Difficulty scaling happens after the switch, so real_max_speed captures the scaled
            // value that fade-in ramps toward.
            max_speed *= game.d_enemy_move;
            real_max_speed = max_speed;
            if (game.practice)
            {
                // Practice mode cuts health to two thirds, e.g. SHIELD 80 becomes about 53.3.
                hp *= 0.666667f;
            }
            // Large types (exp_modifier of 2 or more) get a second, larger spawn ring in addition
            // to the first.
            if (spawn_effects)
            {
                game.particle_manager.CreateSimpleRandomRot(position, 0.1f, 0.15f, color3, color4, scale * 0.7f, 0.01f * scale.x, 1.5f, 1f, 36);
                if (exp_modifier >= 2f)
                {
                    game.particle_manager.CreateSimpleRandomRot(position, -0.15f, -0.1f, color3, color4, scale * 0.9f, 0.015f * scale.x, 1.2f, 0.9f, 37);
                }
            }
        }

        /// <summary>
        /// Retires the enemy. spawn_children allows meteor splitting and softens the explosion when
        /// off. counts decides whether the kill adds score and kill count. Large-enemy effects and
        /// sounds come first, then the common explosion, then any children.
        /// </summary>
        public void Destroy(bool spawn_children, bool counts)
        {
            // The alive guard stops a second call from repeating effects, score or children for
            // the same death.
            if (!alive) return;
            alive = false;
            size = 0f;
            // Raises the cell's fade value to at least 128 without ever lowering a higher value.
            game.cell_manager.cells[cell].fade = (byte)Mathf.Max(game.cell_manager.cells[cell].fade, 128);
            RemoveFromCell();
            // BULLET, METEOR, SPINNER (2) and SHIELD (2.5) reach this branch; REFLECTOR at 1.75
            // and smaller types do not.
            if (exp_modifier >= 2f)
            {
                // Skipped when game.slow_frametime is set, as are other decorative particle calls
                // below.
                if (!game.slow_frametime)
                {
                    game.particle_manager.CreateSimple(position, 0f, color3, color4, scale * 6f, -0.1f, 5f, 1f, 35);
                }
                game.particle_manager.CreateDotExplosion(position, (int)(5f * exp_modifier), 4.5f, 5.5f, color3, color5, -0.3f, -0.25f, 8f, 33);
                if (!game.slow_frametime)
                {
                    game.particle_manager.CreateStreakExplosion(position, (int)(5f * exp_modifier), 5f, 8f, color3, color5, -0.9f, -0.7f, Vector2.right * 1.2f + Vector2.up * 25f, 53);
                }
                switch (type)
                {
                    case EnemyType.BULLET:
                        // Each sound counter lets a cue and shake play only while it is below 1,
                        // so many deaths of the same kind in one burst give one cue.
                        if (game.sound_bullet_die < 1)
                        {
                            game.sound_bullet_die++;
                            game.audio.PlayCuePos(6, position);
                            game.camera.PlayShake(CameraShakeType.POWER_0, 0.35f, false);
                        }
                        break;
                    case EnemyType.SHIELD:
                        if (game.sound_shield_die < 1)
                        {
                            game.sound_shield_die++;
                            game.audio.PlayCuePos(9, position);
                            game.camera.PlayShake(CameraShakeType.POWER_1, 0.5f, false);
                        }
                        break;
                    default:
                        if (game.sound_large_die < 1)
                        {
                            game.audio.PlayCuePos(7, position);
                            game.sound_large_die++;
                            game.camera.PlayShake(CameraShakeType.POWER_0, 0.25f, false);
                        }
                        break;
                }
            }
            else if (type == EnemyType.REFLECTOR)
            {
                if (game.sound_reflect_die < 1)
                {
                    game.audio.PlayCuePos(8, position);
                    game.sound_reflect_die++;
                }
            }
            else if (game.sound_small_die < 1)
            {
                game.audio.PlayCuePos(10, position);
                game.sound_small_die++;
            }
            // Only counted kills add to the kill count and score; collisions with players or walls
            // pass counts false.
            if (counts)
            {
                game.AddEnemyKill();
                float score_mult;
                // Challenge runs get a larger bonus per level of upgrades[(int)UpType.SCORE]: 0.5 per level
                // instead of 0.2. With two levels that is x2.0 instead of x1.4.
                if (game.challenge > -1)
                {
                    score_mult = 1f + game.player_manager.player[0].upgrades[(int)UpType.SCORE] * 0.5f;
                }
                else
                {
                    score_mult = 1f + game.player_manager.player[0].upgrades[(int)UpType.SCORE] * 0.2f;
                }
                // The 0.1 keeps float error from truncating a whole result one point low. For
                // example, score 2500 with upgrades[(int)UpType.SCORE] = 2 outside a challenge gives 2500 * 1.4 +
                // 0.1, which truncates to 3500.
                game.AddScore((int)(score * score_mult + 0.1f), true);
                // Counted kills without children shrink the explosion to 60%; uncounted deaths
                // shrink it to 75%. This happens after the large-enemy branch, so only the common
                // effects below are affected.
                if (!spawn_children)
                {
                    exp_modifier *= 0.6f;
                }
            }
            else
            {
                // e.g. an uncounted MINI goes from 0.75 to 0.5625, giving (int)(10 × 0.5625) = 5
                // dots and (int)(5 × 0.5625) = 2 streaks.
                exp_modifier *= 0.75f;
            }
            game.particle_manager.CreateSimple(position, 0f, color3, color5, scale * 4f, -0.2f, 5.5f, 1.5f, 42);
            if (!game.slow_frametime)
            {
                game.particle_manager.CreateDotExplosion(position, (int)(10f * exp_modifier), 0.3f + 0.3f * exp_modifier, 0.4f + 1.2f * exp_modifier, color3, color5, -0.3f, -0.25f, 8f, 33);
            }
            game.particle_manager.CreateStreakExplosion(position, (int)(5f * exp_modifier), 2f, 5f, color3, color5, -0.9f, -0.7f, Vector2.right * 1.2f + Vector2.up * 20f, 55);
            // Only a meteor killed with spawn_children true splits, into four MINI placed 3 to 5
            // units from its centre in random directions.
            if (spawn_children && type == EnemyType.METEOR)
            {
                Vector2 offset = Vector2.zero;
                for (int i = 0; i < 4; i++)
                {
                    offset = game.RandomUnitVector() * UnityEngine.Random.Range(3f, 5f);
                    game.enemy_manager.CreateEnemyInstant(position + offset, 0f, EnemyType.MINI);
                }
            }
        }

        /// <summary>
        /// Per-frame step. It advances fade-in, or else recovery, then moves, then decays the hit
        /// flash and updates the pulse.
        /// </summary>
        public void Update()
        {
            // alpha rises by RGame.FRAMETIME per update, and max_speed scales with it, so a fading
            // enemy cannot reach full speed until fully visible.
            if (fade_in && alpha < 1f)
            {
                alpha = Mathf.Min(alpha + RGame.FRAMETIME * 1f, 1f);
                max_speed = real_max_speed * alpha;
            }
            else
            {
                // recover only grows once fade-in is over, by 0.05 per frame ratio. From an
                // instant creeper's 0.5 that takes 10 updates at ratio 1.
                recover = Mathf.Min(1f, recover + 0.05f * RGame.FRAMETIME_RATIO);
            }
            MaybeMove();
            if (flash > 0f)
            {
                flash = Mathf.Max(0f, flash - 0.08f * RGame.FRAMETIME_RATIO);
            }
            // Sine of the shared game.pulse at triple rate plus this enemy's phase, remapped from
            // [-1, 1] to [0, 1].
            pulse_out = 0.5f + 0.5f * Mathf.Sin(game.pulse * 3f + pulse_offset);
        }

        /// <summary>
        /// Selects steering per type and always finishes with UpdateMotionComplex, so the motion
        /// added by the helpers is applied in the same update.
        /// </summary>
        public void MaybeMove()
        {
            switch (type)
            {
                case EnemyType.BULLET:
                    frame_effect += RGame.FRAMETIME_RATIO;
                    if (alternate)
                    {
                        // A charging bullet has cap and accel 0, so it no longer turns. It thrusts
                        // along its fixed rotation at full strength within 1500 units, fading to
                        // nothing at 2500.
                        SmoothTurnTowardsPlayerPursue(0f, 0f, 1500f, 2500f, 0.1f * game.d_enemy_move);
                        if (frame_effect > 2.5f)
                        {
                            frame_effect = 0f;
                            game.particle_manager.CreateSimple(position, rotation + Mathf.PI, color3, color4, scale * 1.4f, -0.1f, 0.8f, 0.2f, 38);
                        }
                    }
                    else
                    {
                        // An aiming bullet has zero thrust and only turns, with turn acceleration
                        // scaled by recover.
                        SmoothTurnTowardsPlayerPursue(0.2f * game.d_enemy_turn, 0.05f * game.d_enemy_turn * recover, 0f, 1f, 0f);
                        // When the timer passes zero, the bullet switches to charging and emits a
                        // burst particle. That switch also lets CollideReaction destroy it on
                        // impact.
                        timer -= RGame.FRAMETIME;
                        if (timer < 0f)
                        {
                            alternate = true;
                            game.particle_manager.CreateSimple(position, rotation, color3, color5, scale * 3f, 1.5f, 5f, 1.5f, 42);
                        }
                    }
                    break;

                case EnemyType.CREEPER:
                    // Creepers turn and thrust together, at full thrust within 1000 units, fading
                    // to zero at 1500.
                    SmoothTurnTowardsPlayerPursue(0.15f * game.d_enemy_turn, 0.04f * game.d_enemy_turn * recover, 1000f, 1500f, 0.05f * game.d_enemy_move);
                    break;
                case EnemyType.METEOR: 
                    // Meteor and mini thrust along target_dir, which only changes when
                    // CollideReaction bounces them; their spin is cosmetic.
                    MoveTargetDir(0.1f * game.d_enemy_move);
                    AddRotation(0.02f);
                    CollidePlayerSimple();
                    break;
                case EnemyType.MINI:
                    MoveTargetDir(0.1f * game.d_enemy_move);
                    AddRotation(0.08f);
                    CollidePlayerSimple();
                    break;
                case EnemyType.MINE:
                    AddRotation(-0.01f);
                    CollidePlayerSimple();
                    break;
                case EnemyType.REFLECTOR:
                    SmoothTurnTowardsPlayerPursue(0.04f * game.d_enemy_turn, 0.005f * game.d_enemy_turn, 400f, 1300f, 0.12f * game.d_enemy_move);
                    break;
                case EnemyType.SHIELD:
                    AddRotation(-0.05f);
                    CollidePlayerSimple();
                    game.particle_manager.CreateGradientDebris(position, 1, 0.25f, 0.75f, color, color3, -0.7f, -0.5f, 3f, 15f, 25f, -0.001f, 0.001f, 150f, 59);
                    break;
                case EnemyType.SPINNER:
                    // Spinners are pushed away from the player only inside 400 units, with
                    // strength scaled by recover.
                    MoveAwayPlayer(0.015f * recover * game.d_enemy_move, 400f);
                    AddRotation(0.01f * game.d_enemy_turn);
                    // randomizer serves as the creeper spawn countdown here, draining faster when
                    // spawn_manager.spawn_mod is higher.
                    randomizer -= RGame.FRAMETIME * game.spawn_manager.spawn_mod;
                    if (randomizer < 0f)
                    {
                        randomizer = UnityEngine.Random.Range(0.5f, 0.6f);
                        if (alternate)
                        {
                            // Creepers spawn 15 units ahead along rotation and face rotation; the
                            // other branch spawns behind and faces the opposite way.
                            game.enemy_manager.CreateEnemyInstant(position + game.AngleToVector(rotation) * 15f, rotation, EnemyType.CREEPER);
                        }
                        else
                        {
                            game.enemy_manager.CreateEnemyInstant(position - game.AngleToVector(rotation) * 15f, rotation + Mathf.PI, EnemyType.CREEPER);
                        }
                        alternate = !alternate;
                    }
                    break;
                case EnemyType.SWARM:
                    if (game.chain_mode)
                    {
                        // Swarm pull is weaker in chain mode (0.06 versus 0.09), never below 30%
                        // of strength at any distance.
                        MoveTowardsPlayerCloseScale2(0.06f * recover * game.d_enemy_move, 300f, 700f, 0.3f);
                    }
                    else
                    {
                        MoveTowardsPlayerCloseScale2(0.09f * recover * game.d_enemy_move, 300f, 700f, 0.3f);
                    }
                    // Sprite stretches with speed: at speed 5, y grows to 0.58 of the reference
                    // and x shrinks to 0.53.
                    scale.y = (ENEMY_SCALE + 0.006f * speed) * game.atlas_sprite_size_b[21].x;
                    scale.x = (ENEMY_SCALE - 0.004f * speed) * game.atlas_sprite_size_b[21].y;
                    break;

                case EnemyType.WHIRLY:
                    // Whirly gets a constant-speed orbit plus a pull toward the player that fades
                    // out at 1200 units in chain mode and 1500 otherwise.
                    MoveCircular(0.04f * game.d_enemy_move, -0.01f * game.d_enemy_turn);
                    if (game.chain_mode)
                    {
                        MoveTowardsPlayerCloseScale(0.045f * game.d_enemy_move * recover, 0f, 1200f);
                    }
                    else
                    {
                        MoveTowardsPlayerCloseScale(0.065f * game.d_enemy_move * recover, 0f, 1500f);
                    }
                    AddRotation(0.08f);
                    break;
            }
            // Applies all motion added above; it is shared by every type, including those whose
            // case added no motion.
            UpdateMotionComplex();
        }

        /// <summary>
        /// Reacts to an impact whose surface normal is in collide_normal. Meteors and minis bounce,
        /// and charging bullets break.
        /// </summary>
        public void CollideReaction()
        {
            switch (type)
            {
                case EnemyType.METEOR:
                    // New heading is the reversed normal angle with up to 45 degrees of jitter (60
                    // for MINI). Motion is then zeroed and one impulse of half max_speed is added.
                    target_dir = game.AngleToVector(game.VectorToAngle(collide_normal) + Mathf.PI + UnityEngine.Random.Range(-RGame.DEGREES_45, RGame.DEGREES_45));
                    movement.x = (movement.y = (direction.x = (direction.y = 0f)));
                    speed = 0f;
                    AddMotionOnce(target_dir * max_speed * 0.5f);
                    break;

                case EnemyType.MINI: 
                    target_dir = game.AngleToVector(game.VectorToAngle(collide_normal) + Mathf.PI + UnityEngine.Random.Range(-RGame.DEGREES_60, RGame.DEGREES_60));
                    movement.x = (movement.y = (direction.x = (direction.y = 0f)));
                    speed = 0f;
                    AddMotionOnce(target_dir * max_speed * 0.5f);
                    break;

                case EnemyType.BULLET:
                    if (alternate)
                    {
                        // A charging bullet moving faster than 1 dies on impact, without score.
                        // Slower contact only chips 0.2 hp, so a 100 hp bullet survives 500 such
                        // bumps.
                        if (speed > 1f)
                        {
                            Destroy(true, false);
                            return;
                        }
                        hp -= 0.2f;
                        if (hp <= 0f)
                        {
                            Destroy(true, false);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Turns rotation toward target_rot by AngleDiff × accel, clamped to ±cap, and thrusts
        /// along the current rotation with spd × target_mod. Distances are refreshed and player
        /// contact is handled only on this enemy's refresh frames.
        /// </summary>
        public void SmoothTurnTowardsPlayerPursue(float cap, float accel, float range, float range2, float spd)
        {
            // Even and odd enemy_num values refresh on different values of game.frame_counter_2,
            // spreading the closest-player search across frames.
            if (enemy_num % 2 == game.frame_counter_2)
            {
                // The vector points from the player to the enemy, the same convention as
                // ClosestPlayerAngle and SmoothTurnTowardsPlayer.
                target_dir = position - game.ClosestPlayerPosition(position);
                target_dist_sq = target_dir.SqrMagnitude();
                if (target_dist_sq < player_collide_size_sq)
                {
                    CollideWithPlayer();
                    // Contact always calls CollideWithPlayer, but only a fully faded-in enemy
                    // (alpha over 0.99) damages the closest player. target_mod is left at its last
                    // value here.
                    if (alpha > 0.99f)
                    {
                        game.player_manager.player[game.last_close_player].ApplyDamage();
                    }
                }
                else if (target_dist_sq < range2 * range2)
                {
                    if (target_dist_sq < range * range)
                    {
                        target_mod = 1f;
                    }
                    else
                    {
                        float dist = Mathf.Sqrt(target_dist_sq);
                        // Linear falloff between range and range2. For range 1000 and range2 1500,
                        // a distance of 1250 gives 0.5.
                        target_mod = (range2 - dist) / (range2 - range);
                    }
                }
                else
                {
                    target_mod = 0f;
                }
            }
            // Thrust uses the rotation from before this frame's turn, and target_mod may be a
            // cached value on non-refresh frames.
            AddMotion(game.AngleToVector(rotation) * spd * target_mod);
            target_rot = game.VectorToAngle(target_dir);
            // Example: accel 0.05 and a difference of 1 radian give 0.05. With cap 0.04 that is
            // clamped to 0.04.
            float diff = game.AngleDiff(target_rot, rotation);
            diff *= accel;
            if (diff < -cap)
            {
                diff = -cap;
            }
            else if (diff > cap)
            {
                diff = cap;
            }
            // C# % keeps the sign of the left operand, so rotation stays within (-2π, 2π) rather
            // than [0, 2π).
            rotation = (rotation - diff) % RGame.DEGREES_360;
        }

        /// <summary>
        /// Contact check for types without pursuit steering. It runs only on refresh frames, then
        /// destroys the enemy and damages the player if fully visible.
        /// </summary>
        public void CollidePlayerSimple()
        {
            if (enemy_num % 2 == game.frame_counter_2 && Vector2.SqrMagnitude(game.ClosestPlayerPosition(position) - position) < player_collide_size_sq)
            {
                CollideWithPlayer();
                if (alpha > 0.99f)
                {
                    game.player_manager.player[game.last_close_player].ApplyDamage();
                }
            }
        }

        /// <summary>
        /// Returns the angle of the vector from the closest player to this enemy, in the convention
        /// used by the turning helpers.
        /// </summary>
        public float ClosestPlayerAngle()
        {
            return game.VectorToAngle(position - game.ClosestPlayerPosition(position));
        }

        public void MoveTargetDir(float spd)
        {
            AddMotion(target_dir * spd);
        }

        /// <summary>
        /// Pushes straight away from the closest player with the given strength while within dist.
        /// target_dir is normalised only when inside dist.
        /// </summary>
        public void MoveAwayPlayer(float strength, float dist)
        {
            if (enemy_num % 2 == game.frame_counter_2)
            {
                target_dir = game.ClosestPlayerPosition(position) - position;
                target_dist_sq = target_dir.SqrMagnitude();
                if (target_dist_sq < player_collide_size_sq)
                {
                    CollideWithPlayer();
                    if (alpha > 0.99f)
                    {
                        game.player_manager.player[game.last_close_player].ApplyDamage();
                    }
                }
                else if (target_dist_sq < dist * dist)
                {
                    target_dir.Normalize();
                }
            }
            // Uses the cached target_dist_sq, so between refresh frames the push continues with
            // the last normalised direction.
            if (target_dist_sq < dist * dist)
            {
                AddMotion(target_dir * (-strength));
            }
        }

        /// <summary>
        /// Pulls toward the closest player at full strength within range, fading linearly to zero
        /// at range2, with none beyond.
        /// </summary>
        public void MoveTowardsPlayerCloseScale(float strength, float range, float range2)
        {
            if (enemy_num % 2 == game.frame_counter_2)
            {
                target_dir = game.ClosestPlayerPosition(position) - position;
                target_dist_sq = target_dir.SqrMagnitude();
                if (target_dist_sq < player_collide_size_sq)
                {
                    CollideWithPlayer();
                    if (alpha > 0.99f)
                    {
                        game.player_manager.player[game.last_close_player].ApplyDamage();
                    }
                }
                else if (target_dist_sq < range2 * range2)
                {
                    if (target_dist_sq < range * range)
                    {
                        target_dir.Normalize();
                        target_mod = 1f;
                    }
                    else
                    {
                        float dist = Mathf.Sqrt(target_dist_sq);
                        target_mod = (range2 - dist) / (range2 - range);
                        // Dividing by the already computed distance normalises without a second
                        // square root. dist is nonzero because contact distances were handled
                        // above.
                        target_dir /= dist;
                    }
                }
                else
                {
                    target_mod = 0f;
                }
            }
            AddMotion(target_dir * strength * target_mod);
        }

        /// <summary>
        /// Like MoveTowardsPlayerCloseScale, but the weight never drops below min_mod, so the enemy
        /// keeps chasing at any distance.
        /// </summary>
        public void MoveTowardsPlayerCloseScale2(float strength, float range, float range2, float min_mod)
        {
            if (enemy_num % 2 == game.frame_counter_2)
            {
                target_dir = game.ClosestPlayerPosition(position) - position;
                target_dist_sq = target_dir.SqrMagnitude();
                // Swarm heading is taken from the actual direction of travel rather than steered
                // separately.
                rotation = game.VectorToAngle(direction);
                if (target_dist_sq < player_collide_size_sq)
                {
                    CollideWithPlayer();
                    if (alpha > 0.99f)
                    {
                        game.player_manager.player[game.last_close_player].ApplyDamage();
                    }
                }
                else if (target_dist_sq < range * range)
                {
                    target_dir.Normalize();
                    target_mod = 1f;
                }
                else
                {
                    float dist = Mathf.Sqrt(target_dist_sq);
                    // With range 300, range2 700 and min_mod 0.3: 500 units gives 0.5, 650 gives
                    // 0.125, which is raised to 0.3, and beyond 700 stays at 0.3.
                    target_mod = Mathf.Max(min_mod, (range2 - dist) / (range2 - range));
                    target_dir /= dist;
                }
            }
            AddMotion(target_dir * strength * target_mod);
        }

        /// <summary>
        /// Relocates the enemy. It first moves 5% toward the closest player plus a random jump of
        /// 100 to 300 × modifier. If that moves less than the square root of min_range_sq, it
        /// instead lands 150 to 600 × modifier from the player, then clamps to the borders.
        /// </summary>
        public void WarpToNewLocation(float min_range_sq, float modifier)
        {
            Vector2 player_pos = game.ClosestPlayerPosition(position);
            Vector2 new_pos = position * 0.95f + player_pos * 0.05f;
            new_pos += game.RandomUnitVector() * (modifier * UnityEngine.Random.Range(100f, 300f));
            Vector2 move = new_pos - position;
            if (move.SqrMagnitude() < min_range_sq)
            {
                position = player_pos + game.RandomUnitVector() * (modifier * UnityEngine.Random.Range(150f, 600f));
            }
            else
            {
                position = new_pos;
            }
            CollideWithBorders(true);
            // If still too close to the player after clamping, it retries with half the squared
            // minimum distance and 90% of the jump size, so the requirement loosens each retry.
            if ((position - player_pos).SqrMagnitude() < min_range_sq)
            {
                WarpToNewLocation(min_range_sq * 0.5f, modifier * 0.9f);
            }
        }

        /// <summary>
        /// Sets a uniform scale between sz1 and sz2 by pulse_out; this replaces the atlas-scaled
        /// values set by Create.
        /// </summary>
        public void PulseScale(float sz1, float sz2)
        {
            scale.x = sz1 + (sz2 - sz1) * pulse_out;
            scale.y = scale.x;
        }

        public void SlightCircularMovement(float strength)
        {
            AddMotion(strength * game.AngleToVector(rotation));
        }

        /// <summary>
        /// Spin scaled by FRAMETIME_RATIO, so turn speed does not depend on the frame rate.
        /// </summary>
        public void AddRotation(float rot)
        {
            rotation = (rotation + rot * RGame.FRAMETIME_RATIO) % RGame.DEGREES_360;
        }

        /// <summary>
        /// randomizer serves as an orbit angle here, advanced by rot per call. The parameter speed
        /// hides the speed field inside this method.
        /// </summary>
        public void MoveCircular(float speed, float rot)
        {
            randomizer = (randomizer + rot) % RGame.DEGREES_360;
            Vector2 dir = game.AngleToVector(randomizer);
            AddMotion(dir * speed);
        }

        /// <summary>
        /// Dodges the player's line of fire by pushing away from a point ahead of the player, along
        /// the player's rotation. That point is at least range away, and the push applies only
        /// inside range of it.
        /// </summary>
        public void AvoidPlayerFiring(float strength, float range)
        {
            Player player = game.ClosestPlayer(position);
            Vector2 target = player.position;
            float dist = (target - position).magnitude;
            dist = Mathf.Max(range, dist);
            target += dist * game.AngleToVector(player.rotation);
            MoveAwayPosition(target, strength, range);
        }

        /// <summary>
        /// Same clamped turn as the pursuit helper, toward a given angle.
        /// </summary>
        public void SmoothTurnTowardsRotation(float cap, float accel, float rot)
        {
            float diff = game.AngleDiff(rot, rotation);
            diff *= accel;
            if (diff < -cap)
            {
                diff = -cap;
            }
            else if (diff > cap)
            {
                diff = cap;
            }
            rotation = (rotation - diff) % RGame.DEGREES_360;
        }

        /// <summary>
        /// Turns toward the player; the refreshed target angle is the player-to-enemy angle (toward
        /// vector plus π) and is cached between refresh frames.
        /// </summary>
        public void SmoothTurnTowardsPlayer(float cap, float accel)
        {
            if (enemy_num % 2 == game.frame_counter_2)
            {
                target_rot = game.VectorToAngle(game.ClosestPlayerPosition(position) - position) + Mathf.PI;
            }
            float diff = game.AngleDiff(target_rot, rotation);
            diff *= accel;
            if (diff < -cap)
            {
                diff = -cap;
            }
            else if (diff > cap)
            {
                diff = cap;
            }
            rotation = (rotation - diff) % RGame.DEGREES_360;
        }

        /// <summary>
        /// Turns toward the angle of dir plus π, matching the convention of
        /// SmoothTurnTowardsPlayer.
        /// </summary>
        public void SmoothTurnTowardsDirection(float cap, float accel, Vector2 dir)
        {
            float target = game.VectorToAngle(dir) + Mathf.PI;
            float diff = game.AngleDiff(target, rotation);
            diff *= accel;
            if (diff < -cap)
            {
                diff = -cap;
            }
            else if (diff > cap)
            {
                diff = cap;
            }
            rotation = (rotation - diff) % RGame.DEGREES_360;
        }

        /// <summary>
        /// Adds a fixed-strength push directly away from v only while within range; the push does
        /// not grow as the enemy gets closer.
        /// </summary>
        public void MoveAwayPosition(Vector2 v, float strength, float range)
        {
            Vector2 diff = v - position;
            if (diff.SqrMagnitude() < range * range)
            {
                diff.Normalize();
                AddMotion(diff * (-strength));
            }
        }

        /// <summary>
        /// Approaches the closest player while avoiding the point ahead of the player's facing.
        /// target_player stays null until the first refresh frame, which the null check below
        /// covers.
        /// </summary>
        public void MoveTowardsPlayerAvoid(float t_strength, float a_strength, float range)
        {
            if (enemy_num % 2 == game.frame_counter_2)
            {
                target_player = game.ClosestPlayer(position);
                target_dir = target_player.position - position;
                target_dist = target_dir.magnitude;
                // Dividing by at least 1 avoids division by zero; vectors shorter than 1 unit stay
                // shorter than unit length.
                target_dir_normal = target_dir / Mathf.Max(1f, target_dist);
            }
            AddMotion(target_dir_normal * t_strength);
            if (target_player != null)
            {
                float dist = Mathf.Max(range, target_dist);
                Vector2 v = target_player.position + dist * game.AngleToVector(target_player.rotation);
                MoveAwayPosition(v, a_strength, range);
            }
        }

        public void MoveTowardsPlayer(float strength)
        {
            Vector2 dir = game.ClosestPlayerPosition(position) - position;
            dir.Normalize();
            AddMotion(dir * strength);
        }

        /// <summary>
        /// Keeps a distance band: it backs off inside close_range, closes in beyond far_range and
        /// adds nothing in between. Cached values are refreshed on refresh frames.
        /// </summary>
        public void MovePlayerRange(float close_s, float far_s, float close_range, float far_range)
        {
            if (enemy_num % 2 == game.frame_counter_2)
            {
                target_dir = game.ClosestPlayerPosition(position) - position;
                target_dist = target_dir.magnitude;
                target_dir_normal = target_dir / Mathf.Max(1f, target_dist);
            }
            if (target_dist < close_range)
            {
                AddMotion(target_dir_normal * (-close_s));
                return;
            }
            if (target_dist > far_range)
            {
                AddMotion(target_dir_normal * far_s);
            }
        }

        /// <summary>
        /// Same band as MovePlayerRange but never refreshes, so it relies on an earlier helper
        /// having set target_dist and target_dir_normal.
        /// </summary>
        public void MovePlayerRangeSimple(float close_s, float far_s, float close_range, float far_range)
        {
            if (target_dist < close_range)
            {
                AddMotion(target_dir_normal * (-close_s));
                return;
            }
            if (target_dist > far_range)
            {
                AddMotion(target_dir_normal * far_s);
            }
        }

        /// <summary>
        /// Returns true and pulls only when the cached distance exceeds far_range.
        /// </summary>
        public bool MoveTowardsPlayerFarSimple(float strength, float far_range)
        {
            if (enemy_num % 2 == game.frame_counter_2)
            {
                target_dir = game.ClosestPlayerPosition(position) - position;
                target_dist = target_dir.magnitude;
                target_dir_normal = target_dir / Mathf.Max(1f, target_dist);
            }
            if (target_dist > far_range)
            {
                AddMotion(target_dir_normal * strength);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true and pulls only when the cached distance is below range.
        /// </summary>
        public bool MoveTowardsPlayerNearSimple(float strength, float range)
        {
            if (enemy_num % 2 == game.frame_counter_2)
            {
                target_dir = game.ClosestPlayerPosition(position) - position;
                target_dist = target_dir.magnitude;
                target_dir_normal = target_dir / Mathf.Max(1f, target_dist);
            }
            if (target_dist < range)
            {
                AddMotion(target_dir_normal * strength);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Computes a fresh direction every call with no caching, and pulls only within range.
        /// </summary>
        public void MoveTowardsPlayerNear(float strength, float range)
        {
            Vector2 dir = game.ClosestPlayerPosition(position) - position;
            if (dir.SqrMagnitude() < range * range)
            {
                dir.Normalize();
                AddMotion(dir * strength);
            }
        }

        public bool MoveTowardsPlayerFar(float strength, float range)
        {
            Vector2 dir = game.ClosestPlayerPosition(position) - position;
            if (dir.SqrMagnitude() > range * range)
            {
                dir.Normalize();
                AddMotion(dir * strength);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same test and pull as MoveTowardsPlayerNear.
        /// </summary>
        public void MoveTowardsPlayerClose(float strength, float range)
        {
            Vector2 dir = game.ClosestPlayerPosition(position) - position;
            if (dir.SqrMagnitude() < range * range)
            {
                dir.Normalize();
                AddMotion(dir * strength);
            }
        }

        /// <summary>
        /// Skips targets within 0.01 units so normalising never divides by a near-zero length.
        /// </summary>
        public void MoveTowardsPos(float strength, Vector2 pos)
        {
            Vector2 dir = pos - position;
            float magnitude = dir.magnitude;
            if (magnitude > 0.01f)
            {
                dir /= magnitude;
                AddMotion(dir * strength);
            }
        }

        /// <summary>
        /// Applies one shot. It returns true when the shot counts as a hit and false when blocked;
        /// PushEnemies passes the negated result to the projectile's Destroy. Damage, kill or
        /// knockback, flash and sound are handled per protection state.
        /// </summary>
        public bool ApplyDamage(float dmg, Vector2 dir, Vector2 pos, bool super, float push, bool mine = false)
        {
            // A super shot, or a target with no shield, reflection or invulnerability, takes full
            // damage.
            if (super || (!shielded && !reflective && !invulnerable))
            {
                hp -= dmg;
                game.shots_hit++;
                if (hp <= 0f)
                {
                    // Achievement 8 is added for a super-shot kill while alive, unless mine is
                    // true.
                    if (super && alive && !mine)
                    {
                        game.achievements.AchieveAdd(8);
                    }
                    Destroy(true, true);
                }
                else
                {
                    flash = 1f;
                    // Knockback scales with the type's shot_push and the projectile's push; e.g.
                    // SWARM 0.8 with push 1 gives 0.12.
                    AddMotionOnce(dir * (0.15f * shot_push * push));
                    if (game.sound_hit < 1)
                    {
                        game.audio.PlayCuePos(11, position);
                        game.sound_hit += 1;
                    }
                }
            }
            else if (reflective && !shielded)
            {
                // A dot product below -0.4 means the shot is moving against the facing vector by
                // more than about 113.6 degrees.
                if (Vector2.Dot(dir, game.AngleToVector(rotation)) < -0.4f)
                {
                    if (super)
                    {
                        hp -= dmg;
                        game.shots_hit += 1L;
                        if (hp <= 0f)
                        {
                            Destroy(true, true);
                        }
                        else
                        {
                            flash = 1f;
                            AddMotionOnce(dir * (0.1f * push));
                            if (game.sound_hit < 1)
                            {
                                game.audio.PlayCuePos(11, position);
                                game.sound_hit += 1;
                            }
                        }
                    }
                    else
                    {
                        // A blocked shot still knocks the reflector back by the full shot_push,
                        // emits a spark along the reflecting face and counts in shots_blocked.
                        AddMotionOnce(dir * (shot_push * push));
                        game.particle_manager.CreateSpreadGradientPoint(pos, 1, rotation + RGame.DEGREES_90, 0f, 1.5f, color2, color3, -3f, -2f, 2f, 20f, 25f, 59);
                        game.shots_blocked++;
                        if (game.sound_shield < 1)
                        {
                            game.audio.PlayCuePos(12, position);
                            game.sound_shield += 1;
                        }
                        return false;
                    }
                }
                else
                {
                    // Shots from the side or back bypass the reflection and deal normal damage.
                    hp -= dmg;
                    game.shots_hit += 1L;
                    if (hp <= 0f)
                    {
                        Destroy(true, true);
                    }
                    else
                    {
                        flash = 1f;
                        AddMotionOnce(dir * (0.1f * push));
                        if (game.sound_hit < 1)
                        {
                            game.audio.PlayCuePos(11, position);
                            game.sound_hit += 1;
                        }
                    }
                }
            }
            else if (super)
            {
                hp -= dmg;
                game.shots_hit += 1L;
                if (hp <= 0f)
                {
                    Destroy(true, true);
                }
                else
                {
                    flash = 1f;
                    AddMotionOnce(dir * (0.1f * push));
                    if (game.sound_hit < 1)
                    {
                        game.audio.PlayCuePos(11, position);
                        game.sound_hit += 1;
                    }
                }
            }
            else
            {
                // Blocked shot: shielded enemies get full shot_push knockback and a spark in C_eE,
                // while invulnerable ones only get a 0.1 nudge and a spark in their own colour.
                if (!invulnerable)
                {
                    AddMotionOnce(dir * shot_push);
                    float a = game.VectorToAngle(dir) + RGame.DEGREES_90;
                    game.particle_manager.CreateSpreadGradientPoint(pos, 1, a, 0f, 1.5f, game.C_eE, game.C_eE, -3f, -2f, 2f, 20f, 25f, 59);
                    if (game.sound_shield < 1)
                    {
                        game.audio.PlayCuePos(12, position);
                        game.sound_shield += 1;
                    }
                }
                else
                {
                    AddMotionOnce(dir * 0.1f);
                    float a2 = game.VectorToAngle(dir) + RGame.DEGREES_90;
                    game.particle_manager.CreateSpreadGradientPoint(pos, 1, a2, 0f, 1.5f, color3, color3, -3f, -2f, 2f, 20f, 25f, 59);
                    if (game.sound_shield < 1)
                    {
                        game.audio.PlayCuePos(12, position);
                        game.sound_shield += 1;
                    }
                }
                game.shots_blocked++;
                // Blocked shots always return false and increment shots_blocked.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Scans the nine neighbouring cells around this enemy. It separates overlapping enemies,
        /// and it applies damage from projectiles within proj_size_sq, destroying those
        /// projectiles.
        /// </summary>
        public void PushEnemies()
        {
            for (int i = 0; i < 9; i++)
            {
                // cell_offset supplies the nine offsets, so each cell and its neighbours are
                // visited.
                int cell_num = cell + game.cell_manager.cell_offset[i];
                int num_objs = game.cell_manager.cells[cell_num].num_objs;
                for (int j = 0; j < num_objs; j++)
                {
                    if (game.cell_manager.cells[cell_num].object_types[j] == EntityType.ENEMY)
                    {
                        int other = game.cell_manager.cells[cell_num].object_nums[j];
                        // Handling only higher-numbered partners processes each overlapping pair
                        // once and skips self.
                        if (other > enemy_num)
                        {
                            Vector2 diff = game.enemy_manager.enemy[other].position - position;
                            float dist_sq = diff.SqrMagnitude();
                            float size_sq = (size + game.enemy_manager.enemy[other].size) * (size + game.enemy_manager.enemy[other].size);
                            if (dist_sq < size_sq)
                            {
                                // Push is 0.1 plus the overlap fraction. For sizes 15 and 15
                                // (size_sq 900) at dist_sq 400, it is 0.1 + 500/900 ≈ 0.66.
                                float push = 0.1f + (size_sq - dist_sq) / size_sq;
                                diff.Normalize();
                                AddMotion(diff * (-avoidance * push));
                                // Both enemies move apart, each scaled by its own avoidance, so
                                // MINE (0.15) yields more than METEOR (0.05).
                                game.enemy_manager.enemy[other].AddMotion(diff * (game.enemy_manager.enemy[other].avoidance * push));
                            }
                        }
                    }
                    else if (game.cell_manager.cells[cell_num].object_types[j] == EntityType.PROJECTILE)
                    {
                        int proj_num = game.cell_manager.cells[cell_num].object_nums[j];
                        if ((position - game.projectile_manager.projectile[proj_num].position).SqrMagnitude() < proj_size_sq)
                        {
                            float damage = game.projectile_manager.projectile[proj_num].damage;
                            bool on = ApplyDamage(damage, game.projectile_manager.projectile[proj_num].direction, game.projectile_manager.projectile[proj_num].position, game.projectile_manager.projectile[proj_num].super, game.projectile_manager.projectile[proj_num].push);
                            // The projectile learns whether it was blocked, since ApplyDamage
                            // returns false for blocked shots.
                            game.projectile_manager.projectile[proj_num].Destroy(!on);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Contact with a player destroys the enemy with no score and no children, but only while
        /// player 0 is alive; the damage itself is applied by the callers.
        /// </summary>
        public void CollideWithPlayer()
        {
            if (game.player_manager.player[0].alive)
            {
                Destroy(false, false);
            }
        }
    }
}
