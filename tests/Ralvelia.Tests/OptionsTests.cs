/*
 * Taps every options entry and the screens it leads to, checking what each tap changes in the
 * game, audio, input and rendering. Several entries cycle through values: music goes from 1 to 2,
 * then off, then back to 1, and the sensitivities and stick buffers wrap around. The last test
 * leaves options for wave play to show that changed buffers still let play run.
 */
using UnityEngine;
using Xunit;

namespace Ralvelia.Tests
{
	public class OptionsTests : Play
	{
		[Fact]
		public void OptionsChangeWhatTheySay()
		{
			Tap(At.Options);
			AudioSource music = GameObject.Find("AudioLayer").GetComponent<AudioSource>();
			Tap(At.Sfx);
			Assert.Equal(0f, game.audio.volume_fx);
			// Flip is tapped after sound effects are off, so the played-clip counter must not
			// move.
			int played = AudioSource.clips_played;
			Tap(At.Flip);
			Assert.Equal(played, AudioSource.clips_played);
			Assert.True(game.input.flip_controls);
			Tap(At.Music);
			Assert.Equal(2, game.option_music);
			Assert.True(music.isPlaying);
			Tap(At.Music);
			Assert.False(game.audio.music_enabled);
			Assert.False(music.isPlaying);
			Tap(At.Music);
			Assert.Equal(1, game.option_music);
			Assert.True(music.isPlaying);
			Tap(At.Sticks);
			Assert.True(game.input.dynamic_controls);
			// Four left taps end at 2; the right setting wraps from 4 back to 1.
			for (int i = 0; i < 4; i++) Tap(At.LeftSensitivity);
			Assert.Equal(2, game.input.ls_sensitivity);
			Tap(At.RightSensitivity);
			Assert.Equal(4, game.input.rs_sensitivity);
			Tap(At.RightSensitivity);
			Assert.Equal(1, game.input.rs_sensitivity);
			Tap(At.Autofire);
			Assert.False(game.option_autofire);
			Tap(At.GameTextures);
			Assert.Equal("hi", scene.manager.render_layer_script[0].material.mainTexture.name);
			Tap(At.UiTextures);
			Assert.Equal("med", scene.manager.render_layer_script[4].material.mainTexture.name);
			Tap(At.Particles);
			Assert.Equal(2, UnityManager.iparticles);
		}

		[Fact]
		public void AdjustingMovesTheStickCentreAndTheBigButton()
		{
			Tap(At.Options);
			Tap(At.AdjustSticks);
			// A touch held for 10 frames drags the stick centre there, and the extra wait lets it
			// settle before Done.
			scene.Frames(10, new Vector2(400, 500));
			Wait(10);
			Tap(At.AdjustDone);
			Assert.Equal(new Vector2(400, 500), game.input.left_stick_center);
			Tap(At.AdjustButton);
			scene.Frames(10, new Vector2(700, 450));
			Wait(10);
			Tap(At.AdjustDone);
			Assert.Equal(new Vector2(700, 450), game.input.button_pos[1]);
			// Done after adjusting the button returns sub_state to 1.
			Assert.Equal(1, game.sub_state);
		}

		[Fact]
		public void CreditsRollUntilATapReturnsToOptions()
		{
			Tap(At.Options);
			Tap(At.Credits);
			Assert.Equal(GameState.GS_ENDING, game.game_state);
			// 120 frames let a credit title appear; a tap then returns to options within 600
			// frames.
			Wait(120);
			Assert.True(game.ui_manager[0].TypeExists(UIElementType.CREDIT_TITLE));
			Tap(At.Center);
			Assert.True(Until(() => game.game_state == GameState.GS_OPTIONS, 600));
		}

		[Fact]
		public void StickBuffersCycleThroughTheirFourWidthsAndPlayGoesOn()
		{
			Tap(At.Options);
			Tap(At.Sticks);
			string[] names = new string[5];
			for (int i = 0; i < 5; i++)
			{
				names[i] = game.GetRightBufferName();
				Tap(At.RightBuffer);
			}
			// Five reads over four widths show the cycle wraps back to NARROW.
			Assert.Equal(new[] { "NARROW", "NORMAL", "WIDE", "VERY WIDE", "NARROW" }, names);
			Tap(At.LeftBuffer);
			Tap(At.LeftBuffer);
			Tap(At.LeftBuffer);
			// Three taps around the four-width cycle leave the left buffer at 0.
			Assert.Equal(0, game.input.ls_buffer);
			Tap(At.Back);
			StartWaves(At.Normal);
			// Both sticks held for 180 frames show that play runs and spawns enemies.
			scene.Frames(120, new Vector2(300, 500), new Vector2(1000, 500));
			scene.Frames(60, new Vector2(600, 500), new Vector2(700, 300));
			Assert.True(game.enemy_manager.num_enemies > 0);
		}
	}
}
