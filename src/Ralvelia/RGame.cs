/*
 * Holds the game's shared tuning constants, colour palette, text and upgrade tables, and the
 * mutable per-session state that every subsystem reads and writes through one RGame instance. The
 * constructor links it to the UnityManager and its audio layer and sets the top offset for the
 * device. It then creates input before calling InitializeGlobals, and only after that builds the
 * particle, player, enemy, projectile, item, spawn and cell managers, the camera and two UI
 * managers. Each of these objects receives this instance, so they share state by reading and
 * writing its public fields rather than holding copies.
 */
using UnityEngine;


namespace Ralvelia {
  public partial class RGame {
		
		
		/// <summary>
		/// These are static but not readonly, so any code can reassign them at runtime, and the
		/// change is seen by every RGame instance.
		/// </summary>
		public static Vector2 SCREEN_CENTER = new Vector2 (640.0f, 360.0f);
		/// <summary>
		/// FRAMETIME_IDEAL is 1/60 ≈ 0.0167 s, and FRAMETIME starts from it with FRAMETIME_RATIO at
		/// 1.0.
		/// </summary>
		public static float FRAMETIME_IDEAL = 1.0f / 60.0f;
		public static float FRAMETIME_MINIMUM = 1.0f / 30.0f;
		/// <summary>
		/// Static initializers run in textual order, so this reads FRAMETIME_MINIMUM after it is
		/// set: (1/30) × 0.75 = 0.025 s, i.e. 1/40. It is computed once, so later changes to
		/// FRAMETIME_MINIMUM do not update it.
		/// </summary>
		public static float FRAMETIME_TOO_SLOW = FRAMETIME_MINIMUM * 0.75f;
		public static float FRAMETIME_RATIO = 1.0f;
		public static float	FRAMETIME = FRAMETIME_IDEAL;
		/// <summary>
		/// The instance arena edges below are computed from this value each time an RGame is
		/// constructed, so changing it before construction moves the arena.
		/// </summary>
		public static Vector2 ARENA_CENTER = new Vector2 (600.0f, 400.0f);
		public static float CHALLENGE_TIME = 120.0f;
		public static int CHALLENGES = 5;
		/// <summary>
		/// This is evaluated once at static init: 5 + 1 = 6. That matches the six sb_titles entries
		/// and sizes recent_scores at 30 slots. Changing CHALLENGES later at runtime does not
		/// resize either array.
		/// </summary>
		public static int SCOREBOARDS = CHALLENGES + 1;
		
    private const float	LINE_THICKNESS = 8.0f;
		
		public const int	NUM_TEXT_CHARS = 256;
		private const float	STRING_OFFSET = 0.41f;
		
		public const float	TOP_BORDER = 0.0f;
		public const float	SIDE_BORDER = 0.0f;
		/// <summary>
		/// These maximums are 200 units larger in each direction than the default 1200 × 800 arena
		/// size.
		/// </summary>
		public const float	ARENA_MAX_WIDTH = 1400.0f;
		public const float	ARENA_MAX_HEIGHT = 1000.0f;
		
		/// <summary>
		/// Despite the names, all of these are in radians, derived from Mathf.PI; DEGREES_1 =
		/// 2π/360 ≈ 0.01745, so multiplying a degree count by it converts to radians.
		/// </summary>
		public const float	DEGREES_360 = 2 * Mathf.PI;
		public const float	DEGREES_270 = 3 * Mathf.PI / 2;
		public const float	DEGREES_180 = Mathf.PI;
		public const float	DEGREES_135 = 3 * Mathf.PI / 4;
		public const float	DEGREES_120 = 2 * Mathf.PI / 3;
		public const float	DEGREES_90 = Mathf.PI/2;
		public const float	DEGREES_60 = Mathf.PI/3;
		public const float	DEGREES_45 = Mathf.PI/4;
		public const float	DEGREES_30 = Mathf.PI/6;
		public const float	DEGREES_22_5 = Mathf.PI/8;
		public const float	DEGREES_15 = Mathf.PI/12;
		public const float	DEGREES_1 = 2 * Mathf.PI / 360;
		public const float	DEGREES_0 = 0;
		
		public const int MORE_GAMES_VERSION = 0;
		
		
		
    public int atlas_width = 1024;
    public int atlas_height = 1024;
    /// <summary>
    /// Only the slots are allocated here, valid indices 0–60 and 0–13 for the two coordinate
    /// arrays. Their contents are assigned elsewhere.
    /// </summary>
    public AtlasCoord[] atlas_coordinates = new AtlasCoord[61];
    public int atlas_width_n = 512;
    public int atlas_height_n = 512;
    public AtlasCoordN[] atlas_coordinates_n = new AtlasCoordN[14];
		
    public UnityRenderLayer url_base, url_add;
		public UnityRenderLayer url_base2, url_rr;
		public UnityRenderLayer url_top;
		
		
		/// <summary>
		/// The horizontal limits are symmetric about SCREEN_CENTER.x: (250 + 1030) / 2 = 640. The
		/// vertical limits are not: (250 + 595) / 2 = 422.5 rather than 360.
		/// </summary>
		public float STICK_LIMIT_LEFT = 250.0f;
		public float STICK_LIMIT_RIGHT = 1030.0f;
		public float STICK_LIMIT_TOP = 250.0f;
		public float STICK_LIMIT_BOTTOM = 595.0f;
		
		/// <summary>
		/// draw_nub_size is set to exactly half of draw_stick_size, 35 against 70.
		/// </summary>
		public float button_flash, draw_stick_size = 70.0f, draw_nub_size = 35.0f;
		
		private float	cycle;
		
		public float spawn_flash;
		public float border_fade;
		public float bg_rot;
		
		
		/// <summary>
		/// None of these arrays is allocated by a field initializer, so they stay null until
		/// assigned. Indexing them earlier throws.
		/// </summary>
		public Vector2[]	atlas_left_top_b, atlas_right_bottom_b, atlas_sprite_size_b;
		public Vector2[]	atlas_left_top_n, atlas_right_bottom_n, atlas_sprite_size_n;
		public Vector2[]	atlas_left_top, atlas_right_bottom, atlas_sprite_size;
		public Vector2[]	text_left_top, text_right_bottom, text_width_height, text_offset;
		public float[] text_advance;
		
		
		/// <summary>
		/// The array is sized by NUM_TEXT_CHARS, giving 256 entries. CharacterInfo is a struct, so
		/// every entry starts with default values until filled.
		/// </summary>
		public CharacterInfo[] char_infos = new CharacterInfo[NUM_TEXT_CHARS];
		public int char_res_w = 320, char_res_h = 320;
		public int char_height = 66, char_base = 53;
		
		
		/// <summary>
		/// The mesh buffers are null until assigned. numTotalQuads and quadIndex start at zero.
		/// </summary>
		public Vector3[] vertices;
		public Vector2[] UVs;
		public Color[] colors;
		
		public int numTotalQuads;
		public int quadIndex;
		
		
		public float z_offset;
		
		private int		start_index;
		
		public bool slow_frametime;
		public bool slowdown;
		public float slowdown_amount = 0.5f;

		
		/// <summary>
		/// The width and height are separate literals, not derived from the edges below. Changing
		/// one does not update the other: with ARENA_CENTER (600, 400), left/right become 0 and
		/// 1200 and top/bottom 0 and 800.
		/// </summary>
		public float arena_width = 1200.0f, arena_height = 800.0f;
		
		public float arena_left = ARENA_CENTER.x - 600.0f, arena_right = ARENA_CENTER.x + 600.0f;
		public float arena_top = ARENA_CENTER.y - 400.0f, arena_bottom = ARENA_CENTER.y + 400.0f;
		
		
		
		public Stats stats;
		public Achievements achievements;
		
		public bool	more_games_new = true;
		public int more_games_version;
		
		
		
		
		/// <summary>
		/// The third argument steps from 0.1 to 0.5 across the five background shades and from 0.65
		/// to 0.85 across the foreground ones.
		/// </summary>
		public Color	C_ui_bg0 = HSBColor.ConvertToColor(0.0f, 0.0f, 0.1f);
			public Color	C_ui_bg1 = HSBColor.ConvertToColor(0.0f, 0.0f, 0.2f);
			public Color	C_ui_bg2 = HSBColor.ConvertToColor(0.0f, 0.0f, 0.3f);
			public Color	C_ui_bg3 = HSBColor.ConvertToColor(0.0f, 0.0f, 0.4f);
			public Color	C_ui_bg4 = HSBColor.ConvertToColor(0.0f, 0.0f, 0.5f);
    public Color	C_ui_fg0 = HSBColor.ConvertToColor(0.0f, 0.0f, 0.65f);
		public Color	C_ui_fg1 = HSBColor.ConvertToColor(0.0f, 0.0f, 0.75f);
			public Color	C_ui_fg2 = HSBColor.ConvertToColor(0.0f, 0.0f, 0.85f);
    public Color	C_ui_hi1 = HSBColor.ConvertToColor(0.15f, 0.9f, 0.95f);
    public Color	C_ui_hi2 = HSBColor.ConvertToColor(0.15f, 0.7f, 1.0f);
    public Color	C_ui_o0 = HSBColor.ConvertToColor(0.08f, 1.0f, 0.5f);
    public Color	C_ui_o1 = HSBColor.ConvertToColor(0.08f, 1.0f, 0.85f);
    public Color	C_ui_o2 = HSBColor.ConvertToColor(0.08f, 0.9f, 1.0f);
		
		public Color	C_p1 = HSBColor.ConvertToColor(0.08f, 1.0f, 0.85f);
		public Color	C_p2 = HSBColor.ConvertToColor(0.09f, 0.9f, 0.9f);
		public Color	C_p3 = HSBColor.ConvertToColor(0.15f, 0.8f, 0.95f);
		
		public Color	C_p4 = HSBColor.ConvertToColor(0.16f, 0.5f, 1.0f);
		
		/// <summary>
		/// Unity's Color takes channels in the 0–1 range, so these values are written as 0–255
		/// components divided by 255.
		/// </summary>
		public Color	C_s0 = new Color (90.0f/255.0f, 0.0f, 70.0f/255.0f),
									C_s1 = new Color (160.0f/255.0f, 30.0f/255.0f, 145.0f/255.0f),
									C_s2 = new Color (220.0f/255.0f, 100.0f/255.0f, 210.0f/255.0f),
									C_s3 = new Color (245.0f/255.0f, 220.0f/255.0f, 230.0f/255.0f),
									C_s4 = new Color (250.0f/255.0f, 235.0f/255.0f, 240.0f/255.0f);
		
		public Color	C_eA = new Color (255.0f/255.0f, 210.0f/255.0f, 0.0f/255.0f),
									C_eB = new Color (255.0f/255.0f, 245.0f/255.0f, 0.0f/255.0f),
									C_eC = new Color (220.0f/255.0f, 255.0f/255.0f, 0.0f/255.0f),
									C_eD = new Color (0.0f/255.0f, 255.0f/255.0f, 0.0f/255.0f),
									C_eE = new Color (0.0f/255.0f, 255.0f/255.0f, 200.0f/255.0f),
									C_eF = new Color (0.0f/255.0f, 245.0f/255.0f, 245.0f/255.0f),
									C_eG = new Color (0.0f/255.0f, 230.0f/255.0f, 255.0f/255.0f),
									C_eH = new Color (95.0f/255.0f, 95.0f/255.0f, 255.0f/255.0f),
									C_eI = new Color (220.0f/255.0f, 0.0f/255.0f, 255.0f/255.0f),
									C_eJ = new Color (250.0f/255.0f, 0.0f/255.0f, 220.0f/255.0f),
									C_eK = new Color (255.0f/255.0f, 0.0f/255.0f, 180.0f/255.0f),
									C_eL = new Color (250.0f/255.0f, 20.0f/255.0f, 0.0f/255.0f),
									C_eM = new Color (255.0f/255.0f, 100.0f/255.0f, 0.0f/255.0f),
									C_eN = new Color (255.0f/255.0f, 175.0f/255.0f, 0.0f/255.0f);
									
		/// <summary>
		/// No initializer is given, so each of these starts as the default Color with all four
		/// channels, alpha included, at zero until assigned.
		/// </summary>
		public Color	C_eA0,
									C_eB0,
									C_eC0,
									C_eD0,
									C_eE0,
									C_eF0,
									C_eG0,
									C_eH0,
									C_eI0,
									C_eJ0,
									C_eK0,
									C_eL0,
									C_eM0,
									C_eN0;
									
									
		public Color	C_gray1 = HSBColor.ConvertToColor(0.0f, 0.0f, 0.2f),
									C_gray2 = HSBColor.ConvertToColor(0.0f, 0.0f, 0.35f),
									C_gray3 = HSBColor.ConvertToColor(0.0f, 0.0f, 0.5f),
									C_gray4 = HSBColor.ConvertToColor(0.0f, 0.0f, 0.7f),
									C_gray5 = HSBColor.ConvertToColor(0.0f, 0.0f, 0.85f),
									C_white5 = HSBColor.ConvertToColor(0.0f, 0.0f, 0.95f),
									C_white6 = HSBColor.ConvertToColor(0.0f, 0.0f, 1.0f),
									C_black = HSBColor.ConvertToColor(0.0f, 0.0f, 0.0f);
		public Color	C_orange1 = HSBColor.ConvertToColor(0.08f, 1.0f, 0.2f),
									C_orange2 = HSBColor.ConvertToColor(0.08f, 1.0f, 0.35f),
									C_orange3 = HSBColor.ConvertToColor(0.08f, 1.0f, 0.5f),
									C_orange4 = HSBColor.ConvertToColor(0.08f, 1.0f, 0.65f),
									C_orange5 = HSBColor.ConvertToColor(0.08f, 1.0f, 0.8f),
									C_orange6 = HSBColor.ConvertToColor(0.08f, 0.9f, 0.9f),
									C_orange7 = HSBColor.ConvertToColor(0.08f, 0.7f, 1.0f),
									C_orange8 = HSBColor.ConvertToColor(0.08f, 0.5f, 1.0f),
									C_orange9 = HSBColor.ConvertToColor(0.08f, 0.3f, 1.0f);
		public Color	C_yellow3 = HSBColor.ConvertToColor(0.16f, 1.0f, 0.6f),
									C_yellow4 = HSBColor.ConvertToColor(0.16f, 1.0f, 0.8f),
									C_yellow5 = HSBColor.ConvertToColor(0.16f, 0.98f, 0.92f),
									C_yellow6 = HSBColor.ConvertToColor(0.16f, 0.9f, 0.98f),
									C_yellow7 = HSBColor.ConvertToColor(0.16f, 0.7f, 1.0f),
									C_yellow8 = HSBColor.ConvertToColor(0.16f, 0.5f, 1.0f),
									C_yellow9 = HSBColor.ConvertToColor(0.16f, 0.3f, 1.0f);
		public Color	C_red1 = HSBColor.ConvertToColor(0.01f, 1.0f, 0.3f),
									C_red2 = HSBColor.ConvertToColor(0.01f, 1.0f, 0.5f),
									C_red3 = HSBColor.ConvertToColor(0.01f, 1.0f, 0.7f),
									C_red4 = HSBColor.ConvertToColor(0.01f, 1.0f, 0.9f),
									C_red5 = HSBColor.ConvertToColor(0.02f, 0.94f, 1.0f),
									C_red6 = HSBColor.ConvertToColor(0.01f, 0.8f, 1.0f),
									C_red7 = HSBColor.ConvertToColor(0.01f, 0.6f, 1.0f),
									C_red8 = HSBColor.ConvertToColor(0.01f, 0.45f, 1.0f),
									C_red9 = HSBColor.ConvertToColor(0.01f, 0.3f, 1.0f);
		public Color	C_purple4 = HSBColor.ConvertToColor(0.9f, 1.0f, 0.8f),
									C_purple5 = HSBColor.ConvertToColor(0.9f, 0.9f, 0.9f),
									C_purple6 = HSBColor.ConvertToColor(0.9f, 0.8f, 1.0f),
									C_purple7 = HSBColor.ConvertToColor(0.9f, 0.6f, 1.0f);
		
		
		/// <summary>
		/// There are eight ascending entries, from 1 to 101.
		/// </summary>
		public int[] start_wave = { 1, 6, 11, 21, 31, 41, 61, 101};
		
		public float	fade_fill;
		
		
		public Random	random;
		
		public int	bloom_settings;
		
		public float pulse, pulse_out;
		
		public bool practice, two_player;
		
		public int	wave_num;
		
		public int	challenge;
		public float	c_timer, c_speed;
		
		public int enemies_killed;
		public int num_lives;
		
		
		public bool	save_scoreboard;
		public int		sparks, combo_biggest;
		
		
		
		/// <summary>
		/// SCOREBOARDS × 5 gives 6 × 5 = 30 slots, fixed when the instance is created.
		/// </summary>
		public long[]	recent_scores = new long[SCOREBOARDS * 5];
		public string	player_name = "BALLISTIC";
		public long		player_score;
		
		/// <summary>
		/// Both arrays have CHALLENGES entries, i.e. 5. challenge_extra starts with all entries
		/// null, unlike the sb_ string tables that start empty.
		/// </summary>
		public long[] challenge_scores = new long[CHALLENGES];
		public string[] challenge_extra = new string[CHALLENGES];
		
		public long		composite_score;
		
		
		public bool cheats;
		
		public bool paused;
		
		public bool half_speed;
		
		public bool rate_the_game_done;
		public int rate_the_game_time = 900;
		
		
		
		public bool	mouse_locked;
		public bool mouse_moved;
		public Vector2[]	mouse_position = new Vector2[4];
		public RaycastHit	raycast_hit;
		
		
		public bool	option_sfx;
		public int	option_music;
		public bool	option_icloud;
		public bool	option_autofire;
		public bool option_xcam;
		
		public bool pause_hide;
		
		
		public bool chain_mode;
		public int chain_bomb_count;
		public int chain_bomb_size;
		public int chain_mult_count;
		public long chain_score;
		public float chain_timer;
		public float timer1, timer2;
		
		public bool	running_slow;
		public int frame_counter_2;
		public int frame_counter_3;
		public int frame_counter_4;
		public bool	reduced_effects;
		
		
		public int blackhole_num = -1;
		
		public bool w_spread_enabled = true;
		public bool w_vulcan_enabled = true;
		public bool w_homing_enabled = true;
		
		/// <summary>
		/// There are twenty entries: the sequence 0.0 to 0.9 in steps of 0.1, written twice.
		/// </summary>
		public float[]	rand_blend = { 0.0f,0.1f,0.2f,0.3f,0.4f,0.5f,0.6f,0.7f,0.8f,0.9f, 0.0f,0.1f,0.2f,0.3f,0.4f,0.5f,0.6f,0.7f,0.8f,0.9f };
		public bool[]	alternating;
		/// <summary>
		/// upgrade_names and upgrade_desc are parallel by index, with eleven entries each. Ten are
		/// real upgrades and the eleventh is an empty string in both.
		/// </summary>
		public string[]	upgrade_names = { "RAPID FIRE", "EXTRA RANGE", "HOMING SHOTS", "POWER BLASTER", "MEGA BOMBS", "MINE DROPPER", "QUICKEN", "BALLISTIC METER", "BALLISTIC BLAST", "SCORE BOOST" , string.Empty };
		public string[] upgrade_desc = { "WEAPONS FIRE MORE SHOTS PER SECOND", "SHOTS FIRE FURTHER AND SLIGHTLY FASTER", "SHOTS SEEK TOWARDS ENEMIES", "POWER BLAST FIRES FORWARD", "BOMBS HAVE MUCH LARGER EXPLOSIONS", "DROP MINES AS YOU MOVE", "PLAYER SHIP MOVES FASTER", "LASTS LONGER AND CHARGES FASTER", "BLAST AT START AND EXTRA SHOTS", "SCORE MULTIPLIER FOR KILLING ENEMIES" , string.Empty };
		
		
		public float[]	d_enemy_spawn = new float[10];
		public float[]	d_enemy_spawn_min = new float[10];
		public float[]	d_enemy_spawn_max = new float[10];
		
		
		public int d_max_enemies;
		public int d_kill_goal = 1;
		public float d_player_move = 1.0f;
		public float d_player_move_min = 1.0f;
		public float d_player_move_max = 1.0f;
		public float d_player_move_display;
		public float d_enemy_move = 1.0f;
		public float d_enemy_move_min = 1.0f;
		public float d_enemy_move_max = 1.0f;
		public float d_enemy_move_display;
		public float d_enemy_turn = 1.0f;
		public float d_enemy_turn_min = 1.0f;
		public float d_enemy_turn_max = 1.0f;
		public float d_proj_move = 1.0f;
		public float d_proj_move_min = 1.0f;
		public float d_proj_move_max = 1.0f;
		

		
		public int sound_spawn;
		public int sound_hit;
		public int sound_shield;
		public int sound_small_die;
		public int sound_large_die;
		public int sound_shield_die;
		public int sound_bullet_die;
		public int sound_reflect_die;
		
		public int sound_player_overheat;
		public int sound_player_spawn;
		
		
		
		
		public float music_fade = 1.0f, music_volume = 1.0f;
		public int music_track_playing = -1, music_track_next;
		
		public float achieve_timer;
		
		/// <summary>
		/// The count of 10 matches the length of each of the three parallel tip arrays below.
		/// Adding or removing a tip means updating all four together.
		/// </summary>
		public int pause_tips_count = 10;
		public int pause_tips_index;
		public string[] pause_tips_header = { "BALLISTICS MODE", "CONTROLS", "AUTOAIM/AUTOFIRE", "ENHANCEMENTS", "BOMBS", "MULTIPLIERS", "EXTRA LIVES", "ACHIEVEMENTS", "MINE DROPPER", "SHIELD GENERATORS" };
		public string[] pause_tips_body1 = { "SLOW DOWN THE ACTION AND FIRE FASTER", "DEFAULT CONTROLS USE DYNAMIC VIRTUAL STICKS", "YOUR SHIP WILL AIM AND FIRE AUTOMATICALLY", "CONFIGURE THE SHIP TO SUIT YOUR PLAY STYLE", "AWARDED FOR KILLING ENEMIES, EXPIRE AFTER 20 SECONDS", "MULTIPLIERS APPEAR AT REGULAR INTERVALS", "1UPS GIVE MORE THAN JUST AN EXTRA LIFE", "GET ACHIEVEMENTS FOR BONUS ENHANCEMENTS", "MINE DROPPER ONLY FUNCTIONS WHILE MOVING", "GENERATORS GIVES SHIELDS TO NEARBY ENEMIES" };
		public string[] pause_tips_body2 = { "RECHARGES OVER TIME, BOMBS ALSO ADD TO METER", "CONTROLS CAN BE HIGHLY CUSTOMIZED IN THE OPTIONS MENU", "YOU CAN OVERRIDE THE AUTOAIMING AT ANY TIME", "IN WAVES, RECONFIGURE YOUR SHIP EVERY 5 WAVES", "ALSO WORTH LOTS OF POINTS, SO DON'T LET THEM EXPIRE", "ALWAYS GET THEM QUICKLY TO MAXIMIZE YOUR SCORE", "THEY ALSO MAKE YOU INVULNERABLE FOR A FEW SECONDS", "1 BONUS ENHANCEMENT FOR 10+ ACHIEVEMENTS, 2 FOR ALL 20 ACHIEVEMENTS", "MINES ALSO DAMAGE SHIELDED ENEMIES", "TRY TO DESTROY THEM QUICKLY BEFORE THEY'RE SURROUNDED" };
		
		
		/// <summary>
		/// The six titles line up with SCOREBOARDS, which is 6.
		/// </summary>
		public string[] sb_titles = { "WAVES", "PURSUIT", "DIVISION", "ENTROPY", "FIREPOWER", "FOCUS"};
		
		public int bombs_detonated;
		public long shots_fired, shots_hit, shots_blocked;
		public int d_bomb_goal = 100;
		public int bomb_kills;
		
		public int total_enemies_killed, total_bomb_kills;
		
		
		public long		score_total, next_life_score;
		public int		score_multiplier = 10;
		public float	score_mult_fade, score_recent_fade;
		
		public float	wave_change_fade, scoreboard_change_fade;
		
		
		private float corner_offset = 50.0f;
		
		public int last_close_player;
		
		
		public ParticleManager particle_manager;
		public PlayerManager player_manager;
		public EnemyManager enemy_manager;
		public ProjectileManager projectile_manager;
		public ItemManager item_manager;
		public SpawnManager spawn_manager;
		public CellManager cell_manager;
		
		public RCamera camera;
		public UIManager[] ui_manager;
		
		public InputManager input;
		
		public UnityAudioLayer audio;
		
		
		
		public GameState	game_state, next_game_state;
		public int sub_state;
		public float state_timer;
		
		
		public UnityManager game_manager;
		
		
		
		public bool	extra_particles;
		
		public float TOP_OFFSET = 300.0f;
		
		public bool	game_center;
		
		
		public int menu_ui = -1;
		public int menu_state;
		
		public bool show_credits;
		
		
		public string[] player_profiles = { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
		
		public string old_name = string.Empty;
		
		public string sb_status = string.Empty;
		public int sb_last_page = 1;
		public int sb_page;
		public int sb_state;
		/// <summary>
		/// The leaderboard page arrays are parallel with ten entries each. sb_rank starts at 1 to
		/// 10, sb_scores at zeros, and sb_extras and sb_names at empty strings.
		/// </summary>
		public int[] sb_rank = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
		public long[] sb_scores = new long[ 10 ];
		public string[] sb_extras = { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
		public string[] sb_names = { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
		
		public bool	show_challenge_info;
		public int stage_select;
		
		public string challenge_info = string.Empty;
		
		public bool	invert_player_colors;
		
		public float ending_fade;
		public float credit_timer;
		
		public float wave_timer;
		
		public float session_timer;
		
		public float multi_timer;
		
		public int player_hit_count;
		
		public bool finished;
		
		public bool	upgrading;
		
		public int wave_speed_bonus;
		public float wave_speed_timer;
		
		public float old_d_player;
		public float old_d_enemy;
		
		public bool	extra_life;
		
		public int total_upgrades;
		
		public bool upgrade_now;
		
		public bool new_upgrades;
		
		
		public bool interlude_shown;
		public int multiplier_spawn = 1000;
		public bool multiplier_spawned;
		
		public float ballistics_timer;
		
		public bool	show_tutorial = true;
		public bool	how_to_play;
		public bool showed_how_to_play;
		public int how_to_play_stage;
		
		public float frame_effect;
		
		public int no_death_wave_streak;
		
		
		public bool pause_menu = true;
		public int mouse_menu_selection = -1;
		public int menu_selection, menu_selection2;
		
		public int pause_state;
		public float pause_timer;
		public int pause_ui = -1;
		
		
		public int temp_wave;
		
		
		public float	death_filter, brightness_overload, purple_flash, orange_flash;
		
		
		
		public Color	C_bg;
  
  	/// <summary>
  	/// The order of steps matters. game_manager is set first because audio is read from it, and
  	/// input is created before InitializeGlobals and every manager. Each manager's constructor
  	/// receives this while later fields are still unset: a manager built earlier in the sequence
  	/// would see null if it read a manager created after it.
  	/// </summary>
  	public RGame (UnityManager gm) {
			
			
			
			game_manager = gm;
			audio = game_manager.audio_layer_script;
			
			
			// Both branches assign, so the field initializer of 300 is always overwritten here:
			// 364 when UnityManager.ipad is set, 300 otherwise.
			if (UnityManager.ipad) TOP_OFFSET = 364.0f;
			else TOP_OFFSET = 300.0f;
			
			
			input = new InputManager (this);
			
			
			InitializeGlobals ();
			
			
			particle_manager = new ParticleManager (this);
			player_manager = new PlayerManager (this);
			enemy_manager = new EnemyManager (this);
			projectile_manager = new ProjectileManager (this);
			item_manager = new ItemManager (this);
			spawn_manager = new SpawnManager (this);
			cell_manager = new CellManager (this);
			
			camera = new RCamera (this);
			// Exactly two UI managers are created. All are constructed in the first loop before
			// any Initialize call, so when Initialize(0) runs, index 1 already exists. Each
			// receives its own index, 0 or 1.
			ui_manager = new UIManager[ 2 ];
			for ( int i = 0; i < 2; i++ ) ui_manager[ i ] = new UIManager (this);
			for ( int i = 0; i < 2; i++ ) ui_manager[ i ].Initialize (i);
			
			
			// This resets paused even though the field already defaults to false. Any value
			// InitializeGlobals left in it is cleared before the constructor returns.
			paused = false;
			
			
			// device options
			if ( game_manager.ipowerful > 1 ) extra_particles = true;
			
			
  	}
		
	}

}
