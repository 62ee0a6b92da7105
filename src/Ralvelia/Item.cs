/*
 * Runs a pickup entity of one of three kinds: bomb, extra life or score multiplier. Create resets
 * every field, then sets the kind's textures, colours, scales and lifetime timer and plays spawn
 * effects. Update is called each frame: it fades the item in and emits its idle particles, and for
 * bombs and multipliers it counts the timer down through a live phase and a fading phase before
 * expiring. CollideWithPlayers tests each player's enlarged circle and passes the touching
 * player's index to Destroy, which applies the pickup effect. Destroy is also the expiry path,
 * with index -1, so num_items and alive change in one place.
 */
using UnityEngine;

namespace Ralvelia
{
public class Item : EntityBase 
{
  /// <summary>
  /// Copied to entity_num. It also sets the flicker phase (item_num % 5) and the pulse phase, and
  /// picks a rand_blend entry through item_num % 20, so rand_blend needs at least 20 entries.
  /// </summary>
  public int item_num;

  public int texture_index;
  public int texture_index2;
  public int texture_index3;

  /// <summary>
  /// Rises from 0 to 1 while the item is live; during the fading phase Update sets it equal to
  /// timer, so it falls from 1 to 0.
  /// </summary>
  public float alpha;
  public Color color;
  public Color color2;
  public Color color3;
  public Color color4;

  public Vector2 scale;
  public Vector2 scale2;

  public float pulse;
  public float pulse_out;
  public float fade_speed;
  /// <summary>
  /// Lifetime countdown, lowered by 0.2 per FRAMETIME. A bomb's 3 lasts 3 / 0.2 = 15 FRAMETIME
  /// units and a multiplier's 5 lasts 25; the fading phase's 1 lasts 5.
  /// </summary>
  public float timer;

  public ItemType type;
  /// <summary>
  /// Marks the second, fading phase of a timed item; Create clears it.
  /// </summary>
  public bool fade_die;
  /// <summary>
  /// Flipped on every multiplier Update to choose which diagonal pair of streaks the fading phase
  /// emits.
  /// </summary>
  public bool alternate;
  public int flicker;
  public float accel;
  /// <summary>
  /// These three arrays are indexed by the collecting player's bomb upgrade level, so that level
  /// must stay in 0..2.
  /// </summary>
  public float[] bomb_range = {220, 320, 410};
  public int[] bomb_particles = {100, 125, 150};
  public float[] bomb_friction = {0.053f, 0.04f, 0.033f};
  public int attract_player = -1;
  public int button_id = -1;

  /// <summary>
  /// Stores only the game reference. All other state comes from Create, so one instance can be
  /// reused by calling Create again.
  /// </summary>
  public Item(RGame g)
  {
    game = g;
  }

  // mark for destruction
  public void Destroy(int p)
  {
    // The alive guard makes repeat calls harmless, so num_items drops once per item.
    if (alive)
    {
      // p of -1 means the item expired: no reward and no burst. Any other value indexes the
      // collecting player.
      if (p > -1)
      {
        switch (type) {
        case ItemType.BOMB:
          // Example with w = 2: range 410, 150 particles, friction 0.033, pitch -0.4, volume 1.0,
          // explosion radii 471.5 and 717.5, orange flash at least 0.65.
          int w = game.player_manager.player[p].upgrades[(int) UpType.BOMB];
          game.audio.PlayCuePos(AudioCue.BOMB_DETONATE, position);
          game.audio.PlayCuePitchedVolume(AudioCue.BOMB_DETONATE, -0.2f - 0.1f * w, 0.6f + 0.2f * w);
          game.AddBombDetonate();

          // An ipowerful above 1 selects the two-layer flash; otherwise a single mid-sized one is
          // used.
          if (game.game_manager.ipowerful > 1) {
            game.particle_manager.CreateSimple(position, 0f, game.C_orange4, game.C_orange5, Vector2.one * (bomb_range[w] * 0.5f), bomb_range[w] * 0.03f, 5f, 1.5f, 41);
            game.particle_manager.CreateSimple(position, 0f, game.C_yellow6, game.C_yellow8, Vector2.one * (bomb_range[w] * 1.2f), -1f, 4f, 1f, 34);
          } else {
            game.particle_manager.CreateSimple(position, 0f, game.C_orange6, game.C_yellow7, Vector2.one * (bomb_range[w] * 0.7f), 0f, 5f, 1.3f, 31);
          }
          game.camera.PlayShake(CameraShakeType.STEEP_3, 0.8f, false);
          game.particle_manager.CreateStreakExplosion( position,  45, 5f, 8f, color, color2, -0.6f, -0.35f, new Vector2(1.5f, 35f), 57);
          // This extra streak layer is dropped while slow_frametime is set.
          if (!game.slow_frametime) {
              game.particle_manager.CreateStreakExplosion(position, 35, 2f, 6f , color, color2, -0.6f, -0.3f, new Vector2(1.8f, 30f), 55);
          }
          game.particle_manager.CreateStreakExplosionOffset( position, bomb_particles[w], 1f, 4f, color, color2, -0.6f, -0.35f, new Vector2(1.8f, 30f), bomb_range[w], 55);
          
          game.particle_manager.CreateDotExplosion(       position,  45, 0.5f, 4f, game.C_yellow6, game.C_yellow8, -0.25f, -0.15f, 9f, 32);
          game.particle_manager.CreateDotExplosionFriction( position, 75, 18f, 19f, color, color2, -0.3f, -0.18f, bomb_friction[w], 8f, 32);
          game.particle_manager.CreateDotExplosionOffset( position, bomb_particles[w], 0f, 2f, color, color2, -0.25f, -0.15f, bomb_range[w], 9f, 32);
          // The explosion created here is passed straight to BombKill, with its radii scaled from
          // the upgrade's range.
          game.BombKill(game.CreateExplosion(position, bomb_range[w] * 1.15f, bomb_range[w] * 1.75f, 8f, true));
          game.orange_flash = Mathf.Max(game.orange_flash, 0.45f + w * 0.1f);

          break;
        case ItemType.EXTRA:
          game.audio.PlayCuePos(AudioCue.EXTRA, position);

          // ipowerful sets how many pairs of rotating sprites appear; a value of 0 gives none.
          for (int i = 0; i < game.game_manager.ipowerful; i++) {
            game.particle_manager.CreateSimpleRandomRot(position, -0.1f, -0.08f, color, color2, scale * (1f +0.2f * game.rand_blend[item_num % 20]), 0, 0.4f + 0.2f * game.rand_blend[item_num % 20], 0.5f, 44);
            game.particle_manager.CreateSimpleRandomRot(position,  0.08f, 0.1f, color, color2, scale * (1.3f + 0.3f * game.rand_blend[item_num % 20]), 0, 0.5f + 0.3f * game.rand_blend[item_num % 20], 0.5f, 44);
          }
          game.particle_manager.CreateGradientDebris(position, 30, 2.2f, 2.7f, color, color3, -0.7f, -0.5f, 3f, 15f, 35f, -0.001f, 0.001f, 20f, 59);
          game.particle_manager.CreateDotExplosionOffset(position, 40, 1.6f, 3.2f, color, color2, -0.25f, -0.15f, 20f, 9f, 32);

          game.AddExtraLife();
          game.orange_flash = Mathf.Max(game.orange_flash, 0.25f);
          break;
        case ItemType.MULTIPLIER:
          game.audio.PlayCuePos(AudioCue.MULTIPLIER_COLLECT, position);

          game.particle_manager.CreateSimple(position, 0f, color, color, Vector2.one * 110f, -0.1f, 5, 1.5f, 34);
          if (game.game_manager.ipowerful > 1) {
            game.particle_manager.CreateSimple(position, 0f, color, color, Vector2.one * 110f, -0.1f, 6, 1.2f, 43);
          }
          game.particle_manager.CreateDirectionalStreaks(position, 5f, 5f, 8, RGame.DEGREES_45, 1f, 7f, color, color2, -0.7f, -0.3f, 1.6f, 25f, 35f, 55);
          game.particle_manager.CreateDirectionalStreaks(position, 5f, 5f, 8, -RGame.DEGREES_45, 1f, 7f, color, color2, -0.7f, -0.3f, 1.6f, 25f, 35f, 55);
          game.particle_manager.CreateDirectionalStreaks(position, 5f, 5f, 8, RGame.DEGREES_135, 1f, 7f, color, color2, -0.7f, -0.3f, 1.6f, 25f, 35f, 55);
          game.particle_manager.CreateDirectionalStreaks(position, 5f, 5f, 8, -RGame.DEGREES_135, 1f, 7f, color, color2, -0.7f, -0.3f, 1.6f, 25f, 35f, 55);
          game.particle_manager.CreateDotExplosion(position, 20, 0f, 1f, color, color2, -0.3f, -0.1f, 12f, 43);

          // The multiplier step is 10 when challenge is 0 or more, and 2 otherwise.
          game.AddScoreMultiplier(game.challenge >= 0 ? 10 : 2);

          game.purple_flash = Mathf.Max(game.purple_flash, 0.4f);
          break;
        default: break;
        }
      }
      // This runs for expiries as well as pickups.
      game.item_manager.num_items--;
      alive = false;
    }
  }

  // create new
  public void Create(Vector2 pos, int i_num, ItemType it)
  {
    position = pos;
    item_num = i_num;
    entity_num = item_num;
    size = 10;
    // These defaults are overwritten by the type switch for the three known types.
    scale.x = scale.y = 0.3f;
    scale2.x = scale2.y = 0.3f;

    alpha = 0;
    timer = 0;
    type = it;

    rotation = 0;
    alive = true;
    fade_die = false;
    // For a non-negative item_num this gives a phase from 0 to 4.
    flicker = item_num % 5;
    alternate = false;
    fade_speed = 2;
    pulse_out = 0;
    attract_player = -1;

    speed = 0;
    accel = 0;
    movement = direction = Vector2.zero;

    // There is no default case. Any other type keeps the small defaults above, and its texture and
    // colour fields keep whatever an earlier Create left.
    switch (type) {
    case ItemType.BOMB:
      texture_index = 35;
      texture_index2 = 32;
      scale.x = scale.y = 50;
      scale2.x = scale2.y = 25;
      size = 20;
      color = game.C_p1;
      color2 = game.C_p2;
      color3 = game.C_p1;
      color4 = game.C_p3;
      timer = 3;
      // Example: item_num 7 gives 7 - 6.283 = 0.717, so nearby items pulse out of step.
      pulse = item_num % (Mathf.PI * 2);
      
      game.particle_manager.CreateDotExplosion( position,  30, 1f, 2.5f, color, color2, -0.25f, -0.15f, 8f, 33);
      game.particle_manager.CreateStreakExplosion( position,  40, 2f, 3.5f, color, game.C_yellow7, -0.6f, -0.5f, new Vector2(1.25f, 35f), 55);
      game.audio.PlayCuePos(AudioCue.BOMB_CREATE, position);
      
      break;
    case ItemType.EXTRA:
      texture_index = 46;
      texture_index2 = 34;
      scale.x = 15;
      scale.y = 30;
      scale2.x = scale2.y = 30;
      size = 20;
      color = game.C_p1;
      color2 = game.C_p2;
      color3 = game.C_p3;
      color4 = game.C_p4;
      pulse = item_num % (Mathf.PI * 2);
      
      game.particle_manager.CreateGradientDebris(position, 30, 2f, 2.5f, color, color3, -0.7f, -0.5f, 3f, 15f, 35f, -0.001f, 0.001f, 20f, 59);
      game.particle_manager.CreateDotExplosionOffset( position,  30, 1.5f, 3f, color, color2, -0.25f, -0.2f, 20f, 8f, 32);
      game.audio.PlayCuePos(AudioCue.EXTRA_CREATE, position);
      
      break;
    case ItemType.MULTIPLIER:
      texture_index = 43;
      texture_index2 = 43;
      scale.x = scale.y = 50;
      scale2.x = scale2.y = 35;
      size = 20;
      color = game.C_s1;
      color2 = game.C_s3;
      color3 = game.C_s3;
      color4 = game.C_white6;
      timer = 5;
      pulse = item_num % (Mathf.PI * 2);
      
      game.particle_manager.CreateDirectionalStreaks(position, 5f, 5f, 5, RGame.DEGREES_45, 1.5f, 5f, color, color2, -0.7f, -0.4f, 1.6f, 25f, 35f, 55);
      game.particle_manager.CreateDirectionalStreaks(position, 5f, 5f, 5, -RGame.DEGREES_45, 1.5f, 5f, color, color2, -0.7f, -0.4f, 1.6f, 25f, 35f, 55);
      game.particle_manager.CreateDirectionalStreaks(position, 5f, 5f, 5, RGame.DEGREES_135, 1.5f, 5f, color, color2, -0.7f, -0.4f, 1.6f, 25f, 35f, 55);
      game.particle_manager.CreateDirectionalStreaks(position, 5f, 5f, 5, -RGame.DEGREES_135, 1.5f, 5f, color, color2, -0.7f, -0.4f, 1.6f, 25f, 35f, 55);
      game.audio.PlayCuePos(AudioCue.MULTIPLIER_CREATE, position);
      
      break;
    }
  }

  public void Update()
  {
    // While the item is live, alpha climbs at fade_speed; at 2 it reaches 1 after 0.5 FRAMETIME
    // units.
    if (!fade_die)
    {
      if (alpha < 1)
      {
        alpha = Mathf.Min(1, alpha + RGame.FRAMETIME * fade_speed);
      }
    }
    switch (type)
    {
    case ItemType.BOMB:
      timer -= RGame.FRAMETIME * 0.2f;
      if (fade_die)
      {
        // As alpha falls with timer, the streak speed 7 - alpha * 3 rises from 4 toward 7.
        alpha = timer;
        game.particle_manager.CreateStreakExplosion( position,  2, 3f, 7 - alpha * 3, color, color2, -0.8f, -0.6f, new Vector2(1.25f, 30f), 55);
      }
      // The first time timer runs out, the item enters the fading phase with timer 1; the second
      // time, it expires through Destroy(-1) and the fade cue plays.
      if (timer < 0)
      {
        if (!fade_die)
        {
          fade_die = true;
          timer = 1;
        }
        else
        {
          Destroy(-1);
          game.audio.PlayCuePos(AudioCue.BOMB_FADE, position);
        }
      }
      // These trail particles are still emitted on the frame Destroy runs, because the switch
      // carries on after the expiry check.
      game.particle_manager.CreateDotExplosion( position,  1, 0.4f, 1f, game.C_yellow5, game.C_yellow7, -0.3f, -0.2f, 8f, 33);
      game.particle_manager.CreateDotExplosionOffset( position,  1, 0f, 0.5f, color, color2, -0.25f, -0.15f, 13f, 8f, 33);
      game.particle_manager.CreateStreakExplosion( position,  1, 1f, 2f, color, color2, -0.7f, -0.5f, new Vector2(1.25f, 25f), 57);
      
      break;
    case ItemType.EXTRA:
      // Values 0 and 2 of frame_counter_4 never emit debris; any other value does.
      if (game.frame_counter_4 == 0) {
        game.particle_manager.CreateSimpleRandomRot(position, -0.04f, 0.04f, color, color3, scale * (0.6f + 1 * game.rand_blend[item_num % 20]), 0.5f * game.rand_blend[item_num % 20], 0.4f + 0.2f * game.rand_blend[item_num % 20], 0.5f, 44);
      } else if (game.frame_counter_4 != 2) {
        game.particle_manager.CreateGradientDebris(position, 1, 0.3f, 0.6f, color, color3, -0.7f, -0.5f, 3f, 15f, 25f, -0.001f, 0.001f, 20f, 59);
      }
      // Rotation wraps at 2π so it stays bounded.
      rotation = (rotation + RGame.FRAMETIME * 2f) % ((float) System.Math.PI * 2f);
      
      break;
    case ItemType.MULTIPLIER:
      timer -= RGame.FRAMETIME * 0.2f;
      if (fade_die)
      {
        alpha = timer;
        // Because alternate flips every frame, the fading phase switches between the 45° pair and
        // the 135° pair.
        if (alternate) {
          game.particle_manager.CreateDirectionalStreaks(position, 5f, 5f, 1, RGame.DEGREES_45, 2.5f, 7 - alpha * 3, color, color2, -0.7f, -0.5f, 1.6f, 25f, 35f, 53);
          game.particle_manager.CreateDirectionalStreaks(position, 5f, 5f, 1, -RGame.DEGREES_45, 2.5f, 7 - alpha * 3, color, color2, -0.7f, -0.5f, 1.6f, 25f, 35f, 53);
        } else {
          game.particle_manager.CreateDirectionalStreaks(position, 5f, 5f, 1, RGame.DEGREES_135, 2.5f, 7 - alpha * 3, color, color2, -0.7f, -0.5f, 1.6f, 25f, 35f, 53);
          game.particle_manager.CreateDirectionalStreaks(position, 5f, 5f, 1, -RGame.DEGREES_135, 2.5f, 7 - alpha * 3, color, color2, -0.7f, -0.5f, 1.6f, 25f, 35f, 53);
        }
      }
      // Each value of frame_counter_4 picks one of the four diagonals, so the idle streaks rotate
      // around the item.
      switch (game.frame_counter_4) {
        case 0:
          game.particle_manager.CreateDirectionalStreaks(position, 5f, 5f, 1, RGame.DEGREES_45, 1f, 2.5f, color, color2, -0.7f, -0.5f, 1.6f, 25f, 30f, 53);
          break;
        case 1:
          game.particle_manager.CreateDirectionalStreaks(position, 5f, 5f, 1, -RGame.DEGREES_45, 1f, 2.5f, color, color2, -0.7f, -0.5f, 1.6f, 25f, 30f, 53);
          break;
        case 2:
          game.particle_manager.CreateDirectionalStreaks(position, 5f, 5f, 1, RGame.DEGREES_135, 1f, 2.5f, color, color2, -0.7f, -0.5f, 1.6f, 25f, 30f, 53);
          break;
        case 3:
          game.particle_manager.CreateDirectionalStreaks(position, 5f, 5f, 1, -RGame.DEGREES_135, 1f, 2.5f, color, color2, -0.7f, -0.5f, 1.6f, 25f, 30f, 53);
          break;
      }
      // The flip happens in both phases, so the fading phase starts on whichever pair matches the
      // current parity.
      alternate = !alternate;
      if (timer < 0)
      {
        if (!fade_die)
        {
          fade_die = true;
          timer = 1;
        }
        else
        {
          Destroy(-1);
          game.audio.PlayCuePos(AudioCue.MULTIPLIER_FADE, position);
        }
      }
      break;
    }
  }

  public void CollideWithPlayers()
  {
    Vector2 difference = Vector2.zero;
    float diff_mag, scale;

    // alive is checked again for each player, so once one player collects the item, later players
    // in the loop skip it.
    for (int i = 0; i < PlayerManager.MAX_PLAYERS; i++)
    {
      if (alive && game.player_manager.player[i].alive)
      {
        difference = game.player_manager.player[i].position - position;
        diff_mag = difference.SqrMagnitude();
        // This local scale hides the Vector2 field; it is the player's radius enlarged by 1.5.
        scale = game.player_manager.player[i].size * 1.5f;
        // Comparing squared distances avoids a square root. Example: item size 20 and player size
        // 10 give scale 15 and a threshold of 35² = 1225.
        if (diff_mag < (size + scale) * (size + scale)) // did the item collide with the enlarged player circle?
        {
          switch (type)
          {
            // Destroy runs first, with the player index, so the bomb's effect uses that player's
            // upgrade before the super meter gains 0.125.
            case ItemType.BOMB:    
              Destroy(i);
              game.player_manager.player[i].AddSuperMeter(0.125f);
              break;
            case ItemType.EXTRA:
              Destroy(i);
              // An extra life also resets the collecting player's invulnerability after the life
              // is added.
              game.player_manager.player[i].ResetInvuln();
              break;
            case ItemType.MULTIPLIER:
              Destroy(i);
              break;
          }
        }
      }
    }
  }
}
}
