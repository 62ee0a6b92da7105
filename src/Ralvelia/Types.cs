namespace Ralvelia
{
	public enum GameState
	{
		GS_BOOTSTRAP,GS_MAIN_MENU,GS_WAVES_SELECT,GS_CHALLENGE_SELECT,GS_DIFFICULTY_SELECT,GS_GAMEPLAY,GS_OPTIONS,GS_ACHIEVEMENTS,GS_MORE_GAMES,GS_ENDING
	}
	public enum UIElementType
	{
		JUST_TEXT,JUST_TEXT2,JUST_TEXT_MINOR,RALVELIA,MAIN_MENU,WAVE_SELECT,CHALLENGE_SELECT,DIFFICULTY_SELECT,OPTIONS_MENU,ACHIEVEMENT_MENU,MORE_GAMES_MENU,PAUSE_MENU,TUTORIAL,
		LEVEL_PROGRESS,BALLISTIC_METER,FIREBALL,INTERLUDE_SPEED,INTERLUDE_WEAPON,UPGRADE_BG,UPGRADE_PLAYER,ACHIEVEMENT_ADD,CREDIT,CREDIT_BG,CREDIT_TITLE
	}
	public enum ItemType
	{
		BOMB,EXTRA,MULTIPLIER
	}
	/// <summary>
	/// The values 0 to 9 index d_enemy_spawn and the spawner's timers.
	/// </summary>
	public enum EnemyType
	{
		SWARM,METEOR,MINE,CREEPER,REFLECTOR,MINI,SHIELD,SPINNER,BULLET,WHIRLY
	}
	public enum EntityType
	{
		PLAYER,ENEMY,PROJECTILE
	}
	public enum CameraShakeType
	{
		POWER_0,POWER_1,STEEP_0,STEEP_1,STEEP_2,STEEP_3
	}
	/// <summary>
	/// Indexes Player.upgrades in the order of RGame.upgrade_names.
	/// </summary>
	public enum UpType
	{
		RAPID,RANGE,HOMING,BLASTER,BOMB,MINES,QUICKEN,METER,BLAST,SCORE
	}
	public enum BlastSizeUpgrade
	{
		SMALL,MEDIUM,LARGE
	}
	/// <summary>
	/// Cue numbers are sound_effects slots in UnityAudioLayer; the slots the code plays by number
	/// (6-12, 30, 32-37, 43-45) are left to it.
	/// </summary>
	public enum AudioCueType
	{
		PLAYER_SHOOT=0,BLASTER=1,P_MINE=2,MARINE=3,BALLISTIC=4,METER_UP=5,METER_EMPTY=13,PLAYER_DEATH=14,PLAYER_SPAWN=15
	}
	public static class AudioCue
	{
		public const int MENU_SELECT_MAJOR=16;
		public const int LOAD=17;
		public const int BOMB_CREATE=18;
		public const int BOMB_DETONATE=19;
		public const int BOMB_FADE=20;
		public const int EXTRA_CREATE=21;
		public const int EXTRA=22;
		public const int MULTIPLIER_CREATE=23;
		public const int MULTIPLIER_COLLECT=24;
		public const int MULTIPLIER_FADE=25;
	}
	/// <summary>
	/// One glyph of the font in the atlas, filled by InitCharInfo.
	/// </summary>
	public struct CharacterInfo
	{
		public int x,y,width,height,xoffset,yoffset,xadvance;
	}
}
