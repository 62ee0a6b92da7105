/*
 * Plays the game's sound effects and its single looping music track through Unity audio. InitAudio
 * must run first: it adds the music AudioSource and low-pass filter to this object and fills the
 * per-clip volume tables that every play call multiplies in. Effects are chosen by index into
 * sound_effects, with a base volume at the same index in sound_effects_volume. They play either at
 * the point last given to UpdateCamera or at a passed game position. Music goes through
 * music_source and music_filter, and current_track selects both the clip and its base volume.
 */
using UnityEngine;

public class UnityAudioLayer : MonoBehaviour
{
	public AudioClip[] sound_effects = new AudioClip[46];
	
	/// <summary>
	/// Base volume per effect index, filled by InitVolumeLevels; it must stay the same length as
	/// sound_effects because the play methods index both arrays with one number.
	/// </summary>
	private float[] sound_effects_volume = new float[46];
	public static float SOUND_VOLUME_MODIFIER = 1.1f;
	public static float MUSIC_VOLUME_MODIFIER = 1.0f;
	private const float CAM_CENTER_X = 0f;
	private const float CAM_CENTER_Y = 0f;
	private float x_offset = 640f;
	private float y_offset = -360f;
	private float x_scale = 1f;
	private float y_scale = 1f;

	public float volume_fx = 1.0f;
	public bool music_enabled = true;
	
	private AudioSource music_source;
	private AudioLowPassFilter music_filter;

	public Vector3 camera_pos = Vector3.zero;
	
	public AudioClip[] music_clips = new AudioClip[3];

	private float[] music_clips_volume = new float[3];

	public int current_track = 0;
	public float current_filter = 0.0f;
	public float current_filter2 = 0.0f;

	public float ff_soften = 1.0f;

	/// <summary>
	/// Order matters: InitMusic creates music_source and music_filter, which every music method
	/// later uses.
	/// </summary>
	public void InitAudio()
	{
		InitMusic();
		InitVolumeLevels();

		UpdateCamera(Vector2.zero);
	}

	/// <summary>
	/// Negates y, so a game position and the world position used for audio have opposite y signs;
	/// PlayCue plays at this stored point.
	/// </summary>
	public void UpdateCamera(Vector2 v)
	{
		camera_pos.x = v.x;
		camera_pos.y = -v.y;
	}

	/// <summary>
	/// Every one of the 46 entries is reassigned before the loop scales them, so calling this again
	/// does not compound SOUND_VOLUME_MODIFIER.
	/// </summary>
	public void InitVolumeLevels()
	{
		sound_effects_volume[0] = 0.8f;	// JUMP
		sound_effects_volume[1] = 0.8f;	// LAND
		sound_effects_volume[2] = 0.8f;	// ANCHOR START
		sound_effects_volume[3] = 0.8f;	// ANCHOR THROW
		sound_effects_volume[4] = 0.7f;	// ANCHOR EXTEND
		sound_effects_volume[5] = 0.65f;	// ANCHOR CRAWL UP
		sound_effects_volume[6] = 0.7f;	// ANCHOR CRAWL DOWN
		sound_effects_volume[7] = 0.6f;	// ANCHOR HIT
		sound_effects_volume[8] = 0.55f;	// ANCHOR HIT SOFT
		sound_effects_volume[9] = 0.65f;// ANCHOR RETRACT
		sound_effects_volume[10] = 0.48f;	// CHECKPOINT BALLOON UP
		sound_effects_volume[11] = 0.4f;	// CHECKPOINT BALLOON DOWN
		sound_effects_volume[12] = 0.4f;	// CHECKPOINT BALLOON EXPLOSION
		sound_effects_volume[13] = 0.48f;	// SEQUENCE UP
		sound_effects_volume[14] = 0.51f;	// SEQUENCE FINISH
		sound_effects_volume[15] = 0.32f;	// SWITCH HIT
		sound_effects_volume[16] = 0.32f;	// SWITCH ACTIVATE
		sound_effects_volume[17] = 0.4f;	// SWITCH UTILIZED
		sound_effects_volume[18] = 0.4f;	// SWITCH SUCCESS
		sound_effects_volume[19] = 0.8f;	// MENU CLOSE
		sound_effects_volume[20] = 0.8f;	// MENU EXIT
		sound_effects_volume[21] = 0.8f;	// MENU MOVE
		sound_effects_volume[22] = 0.9f;	// MENU ACCEPT
		sound_effects_volume[23] = 0.9f;	// MENU SETTING CHANGE
		sound_effects_volume[24] = 1.0f;	// MENU MAIN ENTER
		sound_effects_volume[25] = 1.0f;	// MENU MAIN EXIT
		sound_effects_volume[26] = 0.6f;	// TEXT 1
		sound_effects_volume[27] = 0.85f;	// TEXT 2
		sound_effects_volume[28] = 1.0f;	// TEXT 3
		sound_effects_volume[29] = 0.55f;	// SPIKES
		sound_effects_volume[30] = 0.75f;	// WIND
		sound_effects_volume[31] = 0.55f;	// SWITCH DOOR OPEN
		sound_effects_volume[32] = 0.7f;	// SWITCH DOOR CLOSE
		sound_effects_volume[33] = 0.55f;	// CHECKPOINT BALLOON POP
		sound_effects_volume[34] = 1.0f;	// FINAL SWITCH
		sound_effects_volume[35] = 0.75f;	// FINAL ANCHOR
		sound_effects_volume[36] = 0.75f;	// GET HAT
		sound_effects_volume[37] = 1.0f;	// CONTROLS GATHER
		sound_effects_volume[38] = 0.5f;	// SPLASH
		sound_effects_volume[39] = 0.75f;	// FILL
		sound_effects_volume[40] = 0.65f;	// END GOO
		sound_effects_volume[41] = 0.3f;	// CREDITS BEAR KILLED
		sound_effects_volume[42] = 0.25f;	// CREDITS SPELL
		sound_effects_volume[43] = 0.3f;	// CREDITS SWING
		sound_effects_volume[45] = 0.65f;	// MAIN MENU RETURN
		sound_effects_volume[44] = 0.75f;	// MAIN MENU CANCEL
		

		// Example: JUMP at 0.8 becomes 0.88 with the modifier at 1.1.
		for (int i = 0; i < 46; i++)
		{
			sound_effects_volume[i] *= SOUND_VOLUME_MODIFIER;
		}
	}
	public void PlayCuePos(int effect, Vector2 pos)
	{
		Vector3 position = new Vector3(pos.x, -pos.y, 0f);
		
		// Only the upper bound is checked; an index of 46 or more plays nothing.
		if (effect < 46)
		{
			AudioSource.PlayClipAtPoint(sound_effects[effect], position, sound_effects_volume[effect] * volume_fx);
		}
	}
	public void PlayCue(int effect)
	{
		if (effect < 46)
		{
			AudioSource.PlayClipAtPoint(sound_effects[effect], camera_pos, sound_effects_volume[effect] * volume_fx);
		}
	}
	/// <summary>
	/// Final volume is base × volume × volume_fx, e.g. 0.8 × 0.5 × 1.0 = 0.4.
	/// </summary>
	public void PlayCueVolume(int effect, Vector2 pos, float volume)
	{
		Vector3 position = new Vector3(pos.x, -pos.y, 0f);
		
		if (effect < 46)
		{
			AudioSource.PlayClipAtPoint(sound_effects[effect], position, sound_effects_volume[effect] * volume * volume_fx);
		}
	}
	
	/// <summary>
	/// Unlike PlayClipAtPoint, which takes no pitch, this builds a temporary object with its own
	/// AudioSource. pitch is an offset from normal speed, so -0.2 plays at 0.8.
	/// </summary>
	public void PlayCuePitchedVolume(int effect, float pitch, float volume)
	{
		GameObject temp = new GameObject("Pitched Sound effect");
		temp.transform.position = camera_pos;
		AudioSource a_source = temp.AddComponent<AudioSource>();
		a_source.clip = sound_effects[effect];
		a_source.volume = sound_effects_volume[effect] * volume_fx * volume;
		a_source.loop = false;
		a_source.pitch = 1f + pitch;
		a_source.Play();
		
		// The object is destroyed after the clip's length in seconds.
		Destroy(temp, sound_effects[effect].length);
	}

	//------------------------------------------------------------

	public void InitMusic()
	{
		// Priority 0 is Unity's most important level, so the music source is the last to lose its
		// voice.
		music_source = gameObject.AddComponent<AudioSource>();
		music_source.priority = 0;

		music_filter = gameObject.AddComponent<AudioLowPassFilter>();

		// -1 matches no track, so the first PlayMusic call with any valid index starts playback.
		current_track = -1;

		InitMusicVolume();
	}

	/// <summary>
	/// As in InitVolumeLevels, the values are reassigned before scaling, so repeated calls do not
	/// compound.
	/// </summary>
	public void InitMusicVolume()
	{
		music_clips_volume[1] = 0.39f;
		music_clips_volume[2] = 0.39f;
		music_clips_volume[0] = 0.43f;

		for (int i = 0; i < 3; i++)
		{
			music_clips_volume[i] *= MUSIC_VOLUME_MODIFIER;
		}
	}

	/// <summary>
	/// With music disabled this only stops playback; current_track keeps the value PlayMusic set.
	/// </summary>
	public void PlayCurrentTrack()
	{
		if (music_enabled)
		{
			if(music_source.isPlaying == true)
				music_source.Stop();
			
			music_source.clip = music_clips[current_track];
			music_source.volume = music_clips_volume[current_track];
			music_source.loop = true;
			music_source.Play();

			// Reapplies the pitch, cutoff and resonance for the current filter level to the new
			// playback; while current_filter is within 0–0.9 its value is not moved.
			AdjustMusicFilter(current_filter);
		}
		else
		{
			if (music_source.isPlaying == true)
				music_source.Stop();
		}

	}

	public void StopMusic()
	{
		if (music_source.isPlaying == true)
		music_source.Stop();
	}

	/// <summary>
	/// Scales the current track's base volume, e.g. 0.43 × 0.45 ≈ 0.19 for track 0; current_track
	/// must already be a valid index.
	/// </summary>
	public void AdjustMusicVolume(float volume)
	{
		music_source.volume = music_clips_volume[current_track] * volume;
	}

	/// <summary>
	/// Moves current_filter toward the clamped target by at most 0.05 per call, so repeated calls
	/// ramp instead of jumping. At 0 the music has pitch 1, cutoff 22000 Hz and resonance 1; at the
	/// 0.9 ceiling it has pitch 0.55, cutoff 400 Hz and resonance 2.8.
	/// </summary>
	public void AdjustMusicFilter(float filter)
	{
		filter = Mathf.Clamp(filter, 0f, 0.9f);

		if (filter < current_filter)
		{
			current_filter = Mathf.Max(current_filter - 0.05f, filter);
			current_filter = Mathf.Max(0f, current_filter);
		}
		else
		{
			current_filter = Mathf.Min(current_filter + 0.05f, filter);
		}

		music_source.pitch = 1f - current_filter * 0.5f;
		music_filter.cutoffFrequency = 22000f - current_filter * 24000f;
		music_filter.lowpassResonaceQ = 1f + current_filter * 2f;
	}

	public void PauseMusic()
	{
		if (music_source != null)
		{
			music_source.Pause();
		}
	}

	public void UnPauseMusic()
	{
		if (music_source != null && !music_source.isPlaying)
		{
			music_source.Play();
		}
	}

	public void FastForwardMusic(float amount)
	{
		music_source.time += amount;
		// Drops the music to 45% of its base volume; CustomPitch then raises ff_soften by 0.05 per
		// call, so eleven calls bring it back to full.
		ff_soften = 0.45f;
		AdjustMusicVolume(ff_soften);
	}

	public void RewindMusic(float amount)
	{
		music_source.time -= amount;
		ff_soften = 0.45f;
		AdjustMusicVolume(ff_soften);
	}

	/// <summary>
	/// Maps the input to a 0–1 level along an ease-out curve: 2 gives 0 (22000 Hz, resonance 1), 1
	/// gives 0.75 (6250 Hz, 2.5) and 0 gives 1 (1000 Hz, 3). Unlike AdjustMusicFilter, it leaves
	/// pitch and current_filter unchanged.
	/// </summary>
	public void CustomFilter(float filter)
	{
		filter = (2f - filter) * 0.5f;

		filter = 1f - (1f - filter) * (1f - filter);

		music_filter.cutoffFrequency = 22000f - filter * 21000f;
		music_filter.lowpassResonaceQ = 1f + filter * 2f;
	}

	public void CustomPitch(float pitch)
	{
		// An input of 0 gives half speed and 1 gives normal speed.
		pitch = 0.5f + pitch * 0.5f;
		music_source.pitch = pitch;

		ff_soften = Mathf.Min(ff_soften + 0.05f, 1f);
		AdjustMusicVolume(ff_soften);
	}

	public void PlayMusic(int track)
	{
		// Asking for the track already selected does nothing, so a playing track is not restarted.
		if (track != current_track)
		{
			Debug.Log("PLAY MUSIC " + track);
			current_track = track;
			PlayCurrentTrack();
		}
	}
}
