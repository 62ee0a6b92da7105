/*
 * Runs the menu screens: options, touch-control layout, wave and challenge selection, difficulty
 * choice and end credits, plus helpers for scoreboard paging, wave-start lookup, gameplay reset
 * and wave unlocking. The wave, challenge, difficulty and ending updates are per-frame state
 * machines on sub_state: case 0 builds UI elements, case 1 waits for a select press and reads the
 * highlighted row, and a later case sets next_game_state and destroys the UI. The option handlers
 * serve both the options screen and the pause menu, branching on game_state to write sub_state or
 * pause_state. start_wave maps stage indexes to first waves for both selection and unlocking.
 */
using UnityEngine;

namespace Ralvelia
{
	public partial class RGame {


		/// <summary>
		/// Applies the row in menu_selection2 when select is pushed; row 13 has no case, so
		/// selecting it does nothing.
		/// </summary>
		public void OptionsMenuUpdate1()
		{
			if (input.PushedSelect (10))
			{
					switch (menu_selection2)
					{
						case 0:
							// Sound effects are either full volume or silent; there is no level in
							// between.
							option_sfx = !option_sfx;
							if (option_sfx)
							{
							audio.volume_fx = 1f;
							} else {
							audio.volume_fx = 0f;
							}
							audio.PlayCue(33);
						break;

						case 1:
							// option_music cycles 0, 1, 2, 0, and only 0 disables music.
							option_music = (option_music+1)%3;
							if (option_music > 0)
							{
								audio.music_enabled = true;
							} else {
								audio.music_enabled = false;
							}

							// On the options screen, values 0 and 1 replay the current track and 2
							// does not; elsewhere, 0 replays the current track and 1 or 2 switch
							// to the gameplay track.
							if (game_state == GameState.GS_OPTIONS)
							{
								if (option_music != 2)
								{
									audio.PlayCurrentTrack();
								}

							} else {


								if (option_music == 0)
								{
									audio.PlayCurrentTrack();
								} else {
									PlayGameplayMusicTrack();
								}
							}

							audio.PlayCue(33);
						break;
	
						case 2:
							input.dynamic_controls = !input.dynamic_controls;
							audio.PlayCue(33);
						break;
					
						case 3:
							// Cycles 1, 2, 3, 4, 1, as the right sensitivity does; the buffer
							// options below cycle 0, 1, 2, 3, 0.
							input.ls_sensitivity = (input.ls_sensitivity % 4) + 1;
							audio.PlayCue(33);
						break;
					
						case 4:
						// Rows 4 and 11 open a sub-page, as a sub_state on the options screen or a
						// pause_state in the pause menu, and clear menu_selection2 to -1 for that
						// page.
						if (game_state == GameState.GS_OPTIONS)
						{
							sub_state = 4;
						} else {
							pause_state = 7;
						}
						menu_selection2 = -1;
						audio.PlayCue(33);
						break;
					
						case 5:
							input.flip_controls = !input.flip_controls;
							audio.PlayCue(33);
						break;
					
						case 6:
							// sub_state and state_timer are reset so EndingUpdate starts from its
							// case 0.
							sub_state = 0;
							state_timer = 0;
							ui_manager[0].DestroyAll();
							next_game_state = GameState.GS_ENDING;
							audio.PlayCue(33);
						break;
					
						case 7:
							input.rs_sensitivity = (input.rs_sensitivity % 4) + 1;
							audio.PlayCue(33);
						break;
					
						case 8:
							// Both buffer settings wrap within 0 to 3.
							input.ls_buffer = (input.ls_buffer + 1) % 4;
							audio.PlayCue(33);
						break;
	
						case 9:
							input.rs_buffer = (input.rs_buffer + 1) % 4;
							audio.PlayCue(33);
						break;
	
						case 10:
						// The options screen clears UI manager 0 and moves on after a timer reset;
						// the pause menu clears UI manager 1 instead.
						if (game_state == GameState.GS_OPTIONS)
						{
							ui_manager[0].DestroyAll();
							sub_state = 2;
							state_timer = 0;
						} else {
							pause_state = 9;
							pause_timer = 0;
							ui_manager[1].DestroyAll();
						}
							audio.PlayCue(33);

						break;

						case 11:
						if (game_state == GameState.GS_OPTIONS)
						{
							sub_state = 5;
						} else {
							pause_state = 8;
						}

						menu_selection2 = -1;
						audio.PlayCue(33);
						break;

						case 12:
						// Texture rows advance the set index, reapply it, then ask Unity to unload
						// assets no longer referenced so the previous set can be freed.
						UnityManager.itexture_ui = NextTextureUI(UnityManager.itexture_ui);
						game_manager.SetUITextures();
						Resources.UnloadUnusedAssets();
						audio.PlayCue(33);
						break;
	
						case 14:
						UnityManager.itexture = NextTexture(UnityManager.itexture);
						game_manager.SetGameTextures();
						Resources.UnloadUnusedAssets();
						audio.PlayCue(33);
						break;

						case 15:
							option_autofire = !option_autofire;
							audio.PlayCue(33);
						break;
						
						case 16:
							// With trails on the level settles into 2, 3, 2; with trails off into
							// 0, 1, 0. Starting from 0 with trails on, it goes 1, 2, 3, then back
							// to 2.
							UnityManager.iparticles++;
							if (UnityManager.particle_trails)
							{
								if (UnityManager.iparticles > 3)
								{
									UnityManager.iparticles = 2;
								}
							} else {
								if (UnityManager.iparticles > 1)
								{
									UnityManager.iparticles = 0;
								}
							}

							particle_manager.UpdateParticlesHi();
							audio.PlayCue(33);
						break;
	
					}
			}
		}

		/// <summary>
		/// Wraps past TEXTURE_MAX to TEXTURE_MIN, so passing TEXTURE_MAX returns TEXTURE_MIN.
		/// </summary>
		public int NextTexture(int i)
		{
			i++;
			if (i > UnityManager.TEXTURE_MAX)
			{
				return UnityManager.TEXTURE_MIN;
			} else {
					return i;
			}
		}

		/// <summary>
		/// Same as NextTexture but bounded by TEXTURE_MAX_UI; both share TEXTURE_MIN.
		/// </summary>
		public int NextTextureUI(int i)
		{
			i++;
			if (i > UnityManager.TEXTURE_MAX_UI)
			{
				return UnityManager.TEXTURE_MIN;
			} else {
					return i;
			}
		}

		/// <summary>
		/// Stick layout page: select on row 0 leaves it; otherwise, while touched and count_select
		/// is above 2, each touch with y above STICK_LIMIT_TOP moves the stick for its half of the
		/// screen. The right stick's x is kept at 740 or more and the left stick's at 540 or less.
		/// </summary>
		public void OptionsMenuUpdate2()
		{
			if (input.PushedSelect (0) && menu_selection2 == 0)
			{
				if (game_state == GameState.GS_OPTIONS)
				{
					sub_state = 1;
					menu_selection2 = -1;
				} else {
					pause_state = 6;
					menu_selection2 = -1;
				}
				audio.PlayCue(33);

			} else if (Input.touchCount > 0 && input.count_select > 2) {


				if (this.mouse_position[0].y > STICK_LIMIT_TOP)
				{
					if (this.mouse_position[0].x > SCREEN_CENTER.x)
					{
						 input.right_stick_center.x = Mathf.Clamp( this.mouse_position[0].x, 740, STICK_LIMIT_RIGHT);
						 input.right_stick_center.y = Mathf.Clamp(this.mouse_position[0].y, STICK_LIMIT_TOP,STICK_LIMIT_BOTTOM);

					} else {
							input.left_stick_center.x = Mathf.Clamp (this.mouse_position [0].x, STICK_LIMIT_LEFT, 540);
							input.left_stick_center.y = Mathf.Clamp (this.mouse_position [0].y, STICK_LIMIT_TOP, STICK_LIMIT_BOTTOM);

					}
				}
				// The second touch is handled the same way, so two fingers can place both sticks
				// at once; if both are on one side, touch 1 writes last and wins.
				if (Input.touchCount > 1)
				{
					if (this.mouse_position[1].y > STICK_LIMIT_TOP)
					{
						if (this.mouse_position[1].x > SCREEN_CENTER.x)
						{
							 input.right_stick_center.x = Mathf.Clamp( this.mouse_position[1].x, 740, STICK_LIMIT_RIGHT);
							 input.right_stick_center.y = Mathf.Clamp(this.mouse_position[1].y, STICK_LIMIT_TOP,STICK_LIMIT_BOTTOM);

						} else {
							input.left_stick_center.x = Mathf.Clamp (this.mouse_position [1].x, STICK_LIMIT_LEFT, 540);
							input.left_stick_center.y = Mathf.Clamp (this.mouse_position [1].y, STICK_LIMIT_TOP, STICK_LIMIT_BOTTOM);

						}
					}
				}

			}
		}

		/// <summary>
		/// Button layout page: same exit as OptionsMenuUpdate2, but only the first touch moves
		/// button_pos[1], clamped up to 20 units beyond the stick limits.
		/// </summary>
		public void OptionsMenuUpdate3()
		{
			if (input.PushedSelect (0) && menu_selection2 == 0)
			{
				if (game_state == GameState.GS_OPTIONS)
				{
					sub_state = 1;
					menu_selection2 = -1;
				} else {
					pause_state = 6;
					menu_selection2 = -1;
				}
				audio.PlayCue(33);

			} else if (Input.touchCount > 0 && input.count_select > 2 && this.mouse_position[0].y > STICK_LIMIT_TOP) {
				input.button_pos [1].x = Mathf.Clamp (this.mouse_position [0].x, STICK_LIMIT_LEFT-20, STICK_LIMIT_RIGHT+20);
				input.button_pos [1].y = Mathf.Clamp (this.mouse_position [0].y, STICK_LIMIT_TOP-20, STICK_LIMIT_BOTTOM+20);

				// Pushes x out of the band between 580 and 700 to its nearer edge: 620 becomes
				// 580, 650 becomes 700.
				if (input.button_pos[1].x > 580 && input.button_pos[1].x < 640)
				{
					input.button_pos [1].x = 580;
				} else if (input.button_pos[1].x >= 640 && input.button_pos[1].x < 700)
				{
					input.button_pos [1].x = 700;
				}


			}
		}


		/// <summary>
		/// Copies ten scores and extras starting at (sb + page) * MAX_LOCALS, only when sb_state is
		/// 0; for sb 1 and page 0 that is entries MAX_LOCALS to MAX_LOCALS + 9. Other states leave
		/// the buffers and sb_status unchanged.
		/// </summary>
		public void LoadSBData(int page,int sb)
		{

			if (sb_state == 0)
			{
				for (int i = 0; i < 10; i++)
				{
					sb_scores[i] = stats.local_scores[sb*Stats.MAX_LOCALS+page*Stats.MAX_LOCALS+i];
					sb_extras[i] = stats.local_extras[sb*Stats.MAX_LOCALS+page*Stats.MAX_LOCALS+i];
				}

				sb_status = string.Empty;

			}

		}

		public void WaveSelectUpdate()
		{
			// Mouse selection only runs while waiting for input in sub_state 1.
			if (this.sub_state == 1)
			{
				MouseSelectUpdate2();
			}
			Vector2 pos = SCREEN_CENTER;
			 this.state_timer += FRAMETIME;
			
			//display leaderboards and wave selection
			switch (this.sub_state)
			{
			case 0:
				
				 // Builds the screen, plays track 0, preselects the stage containing wave_num and
				 // loads scoreboard 0, page 0.
				 ui_manager[0].CreateUIElement(pos, UIManager.SORT_HIGH1, UIElementType.WAVE_SELECT);
				 sub_state = 1;
				
				
				 PlayMusicTrack(0);
				sb_page = 0;

				
				 menu_selection2 = -1;

				stage_select = GetClosestWaveStart(wave_num);

				LoadSBData(sb_page,0);
				break;
			
	
			case 1: //wait for wave select button
				 if (this.input.PushedSelect(10))
				{
					switch (this.menu_selection2)
					{
					// Rows 0 to 7 only choose a stage; row 9 starts from that stage's first wave.
					case 0: case 1: case 2: case 3: case 4: case 5:
					case 6: case 7:
						 stage_select = this.menu_selection2;
						 this.audio.PlayCue(34);
						break;
					
	
					case 9: //start
						 // challenge -1 marks wave mode, which DifficultySelectUpdate's back row
						 // and ResetGameplay's life count test.
						 challenge = -1;
						this.wave_num = start_wave[this.stage_select];
						sub_state = 2;
						audio.PlayCue(33);
						break;
	
					case 10: //back
						next_game_state = GameState.GS_MAIN_MENU;
						this.sub_state = 0;
						this.state_timer = 0;
						audio.PlayCue(33);
						ui_manager[0].DestroyAll();
						break;
					
					// Row 11 only plays a cue here; no page changes in this method.
					case 11: //scoreboard next
						audio.PlayCue(33);
						break;
					default:
						break;
					}
				}
				break;
			
			case 2:
				// state_timer grows every frame before this check, so the move to difficulty
				// select happens on the frame after start is chosen.
				if (this.state_timer > 0.0)
				{
					next_game_state = GameState.GS_DIFFICULTY_SELECT;
					this.sub_state = 0;
					this.state_timer = 0f;
					
					 ui_manager[0].DestroyAll();
				}
				break;
			}

            this.MenuUpdate();

		}

		/// <summary>
		/// Wraps sb_page within the page count. In sb_state 0 pages are the worst rank divided by
		/// ten, rounded up, at least 1: rank 23 gives 32 / 10 = 3. States 1 and 2 use sb_last_page.
		/// </summary>
		public void NextScoreboardPage(bool prev, int sb)
		{
            int num_pages = 1;
            switch (this.sb_state)
            {
                case 0:
				num_pages = Mathf.Max(1, (stats.GetWorstScoreRank(sb) + 9) / 10);
                    break;
                case 1:
                case 2:
                    num_pages = Mathf.Max(1, sb_last_page);
                    break;
            }

            if (prev)
            {
                // Adding num_pages - 1 steps back without going negative: page 0 of 3 becomes 2.
                this.sb_page = (this.sb_page + (num_pages - 1)) % num_pages;
            }
            else
            {
                this.sb_page = (this.sb_page + 1) % num_pages;
            }




		}

		/// <summary>
		/// Rounds a wave down to 1, 6, 11 and so on: wave 7 has remainder 2 and gives 6, wave 10
		/// has remainder 0 and also gives 6. Results of 101 or more return 101.
		/// </summary>
		public int GetClosestWaveRestart(int wave)
		{
			int wave_start;
			int idiff = wave % 5;
			if (idiff == 0)
			{
				wave_start = wave-4;
			} else {
				wave_start = wave - (idiff-1);
			}
			if (wave_start >= 101)
			{
				return 101;
			} else {
				return wave_start;
			}
		}

		/// <summary>
		/// Returns the index of the last stage whose start_wave entry is not above wave, reading
		/// start_wave[1] to start_wave[7]; waves at or past start_wave[7] give 7.
		/// </summary>
		public int GetClosestWaveStart(int wave)
		{
			for (int i = 0; i < 7; i++)
			{
				if (wave < start_wave[i+1])
				{
					return i;
				}
			}
			return 7;
		}

		public int HighestWaveSelection()
		{
			return GetClosestWaveStart(stats.high_wave_unlocked);
		}

		/// <summary>
		/// Cycles menu_selection2 over 0 to 9 and recurses past rows above the highest unlocked
		/// stage. Row 0 never exceeds it, so recursion ends; rows 8 and 9 are always skipped since
		/// the highest is at most 7.
		/// </summary>
		public void SelectNextWave(bool prev)
		{
			if (prev)
			{
				menu_selection2 = (menu_selection2+9)%10;
			} else {
				menu_selection2 = (menu_selection2+1)%10;
			}
			if (menu_selection2 > HighestWaveSelection())
			{
				SelectNextWave(prev);
			}
		}

		/// <summary>
		/// Only stages 0 to 4 set text; any other value leaves the previous challenge_info.
		/// </summary>
		public void SetChallengeInfo()
		{
			switch (stage_select)
			{
				case 0: challenge_info = "LARGE HORDES OF AQUA SWARMERS AND SOME YELLOW BULLETS"; break;
				case 1: challenge_info = "NUMEROUS RED SWIRLERS AND GREEN GENERATORS"; break;
				case 2: challenge_info = "FREQUENT SHIELDS WITH LOTS OF BLUE METEORS AND PURPLE ORBS"; break;
				case 3: challenge_info = "RED SWIRLERS AND PURPLE ORBS WITH FREQUENT YELLOW BULLETS"; break;
				case 4: challenge_info = "AQUA SWARMERS AND GREEN TRACKERS WITH SOME SHIELDS"; break;
			}
		}

		public void ChallengeSelectUpdate()
		{
			if (this.sub_state == 1)
			{
				MouseSelectUpdate2();
			}
			Vector2 pos = SCREEN_CENTER;
			this.state_timer += FRAMETIME;
			switch (this.sub_state)
			{
			case 0:
				
				practice = false;
				// Every challenge is unlocked on entry. The last challenge is reselected, or 0
				// when coming from wave mode with -1.
				stats.high_challenge_unlocked = CHALLENGES-1;
				
				if (challenge < 0)
				{
					challenge = 0;
				}
				stage_select = challenge;
				menu_selection2 = -1;

				SetChallengeInfo();
				// menu_selection2 was just set to -1, so this always resets it to 0.
				if (menu_selection2 < 0 || menu_selection2 > stats.high_challenge_unlocked)
				{
					menu_selection2 = 0;
				}
				
				ui_manager[0].CreateUIElement(pos, UIManager.SORT_HIGH1, UIElementType.CHALLENGE_SELECT);
				sub_state = 1;

				
				PlayMusicTrack(0);
				sb_page = 0;

				// Challenge scoreboards use index stage + 1 because board 0 belongs to wave mode.
				LoadSBData(sb_page,stage_select+1);
				LoadChallengeScores();
				break;
				
				
			case 1: //wait for wave select button
				if (input.PushedSelect(10))
				{
					switch (this.menu_selection2)
					{
					case 0: case 1: case 2: case 3: case 4:
						stage_select = this.menu_selection2;
						LoadSBData(sb_page,stage_select+1);
						SetChallengeInfo();
						audio.PlayCue(34);
						break;
						
						
					case 9: //start
						challenge = stage_select;
						sub_state = 2;
						audio.PlayCue(33);
						break;
						
					case 10: //back
						next_game_state = GameState.GS_MAIN_MENU;
						sub_state = 0;
						state_timer = 0;
						audio.PlayCue(33);
						ui_manager[0].DestroyAll();
						break;
						
					case 11: //scoreboard next
						audio.PlayCue(33);
						break;
					default:
						break;
					}
				}
				break;
				
			case 2:
				
				// Challenges go straight to gameplay, skipping difficulty select.
				next_game_state = GameState.GS_GAMEPLAY;
				sub_state = 0;
				
				this.state_timer = 0f;
				
				this.paused = false;

				player_manager.num_players = two_player ? 2: 1;
				
				ui_manager[0].DestroyAll();
				
				break; 
				
			}
			this.MenuUpdate();
			
		}

		/// <summary>
		/// Wraps over all CHALLENGES rows with no unlock check.
		/// </summary>
		public void SelectNextChallenge(bool prev)
		{
			if (prev)
			{
				menu_selection2 = (menu_selection2+(CHALLENGES-1))%CHALLENGES;
			} else {
				menu_selection2 = (menu_selection2+1)%CHALLENGES;
			}
		}

		public void DifficultySelectUpdate()
		{
			// This screen reads menu_selection through MouseSelectUpdate, not menu_selection2.
			if (this.sub_state == 1)
			{
				MouseSelectUpdate();
			}
			Vector2 pos = SCREEN_CENTER;
			this.state_timer += FRAMETIME;
			switch (this.sub_state)
			{
				case 0:
					
					this.menu_selection = -1;
					
					ui_manager[0].CreateUIElement(pos, UIManager.SORT_HIGH1, UIElementType.DIFFICULTY_SELECT);
					this.sub_state = 1;
					this.two_player = false;
					break;
				
				case 1: //wait for wave select button
					if (this.input.PushedSelect(10))
					{
						switch (this.menu_selection)
					{
							case 0: case 1:
								// Row 1 turns practice on, row 0 off; ResetGameplay gives practice
								// 4 lives instead of 2.
								this.practice = (this.menu_selection == 1);
								this.sub_state = 2;
								this.audio.PlayCue(33);
							break;
						
							case 10: //back
								this.sub_state = 0;
								this.state_timer = 0f;
								ui_manager[0].DestroyAll();
							// Back returns to the screen that led here, using challenge < 0 to
							// mean wave mode.
							if (challenge < 0)
							{
								next_game_state = GameState.GS_WAVES_SELECT;
							} else {
								next_game_state = GameState.GS_CHALLENGE_SELECT;
							}
								this.audio.PlayCue(33);

							break;
							
							default:
							break;
						}
					}
					break;
					
				case 2:
					next_game_state = GameState.GS_GAMEPLAY;
					this.sub_state = 0;
					
					this.state_timer = 0.0f;
					this.paused = false;
				player_manager.num_players = this.two_player ? 2 :1;
				ui_manager[0].DestroyAll();
					break; 
				
			}
			this.MenuUpdate();
		}

		/// <summary>
		/// Credits: case 0 draws the background and jumps to case 2, which queues every entry once;
		/// case 3 waits until 7 seconds after the last entry's start, then case 4 returns to the
		/// options screen.
		/// </summary>
		public void EndingUpdate()
		{
			Vector2 pos = SCREEN_CENTER;
			this.state_timer += FRAMETIME;

			switch (this.sub_state)
			{
				case 0:

					ui_manager[0].DestroyAll();
					ui_manager[0].CreateUIElement(pos, UIManager.SORT_LOW1, UIElementType.CREDIT_BG);
					
					this.sub_state = 2;
					this.state_timer = 0;
					this.ending_fade = 0;
					break;

			case 2:
				credit_timer = 0;
				// Each call adds its delay to credit_timer, so start times accumulate: 1.5, then
				// 6.0, then 7.5.
				AddCreditTitle("BALLISTIC SPECIAL EDITION",1.5f);
				AddCreditTitle("DEVELOPER",4.5f);
				AddCredit("RALVELIA",1.5f);
				AddCreditTitle("CREATED BY",4.5f);
				AddCredit("DEREK HOLLOWAY",1.5f);
				AddCreditTitle("SPECIAL THANKS",4.5f);
				AddCredit("MARA, ELENA, AND RUTH",1.5f);
				AddCreditTitle("LOCAL PLAYTESTERS",4.5f);
				AddCredit("PETER LINDQVIST",1.5f);
				AddCredit("OSCAR BRENNAN",1.5f);
				AddCredit("MARA HOLLOWAY",1.5f);
				AddCreditTitle("THANKS FOR PLAYING!",4.5f);

				this.sub_state = 3;
				this.state_timer = 0;
				break;

			case 3:
				if (state_timer > credit_timer+7f)
				{
					sub_state = 4;
					state_timer = 0;
					
					ui_manager[0].DestroyAll();
				}
				break;

			case 4:
				
				if (this.state_timer >= 0.0)
				{
					next_game_state = GameState.GS_OPTIONS;
					this.sub_state = 0;
				}
				break;
			}
			// Skipping is checked after the switch and only in case 3, so select cannot interrupt
			// queuing.
			if (input.PushedSelect(10) && this.sub_state == 3)
			{
				this.state_timer = 0;
				this.sub_state = 4;
				
				ui_manager[0].DestroyAll();
			}
			this.MenuUpdate();
		}

		/// <summary>
		/// Adds delay to credit_timer, stores the total in anim_state4 and sets death_timer 8 above
		/// it.
		/// </summary>
		public void AddCreditTitle(string s, float delay)
		{
			credit_timer += delay;
			int i = ui_manager[0].CreateUIElement(SCREEN_CENTER + Vector2.up*200f,UIManager.SORT_HIGH2, UIElementType.CREDIT_TITLE, s);
			ui_manager[0].ui_element [i].anim_state4 = this.credit_timer;
			ui_manager[0].ui_element [i].death_timer = this.credit_timer + 8f;
		}

		/// <summary>
		/// Same as AddCreditTitle except for the element type.
		/// </summary>
		public void AddCredit(string s, float delay)
		{
			credit_timer += delay;
			int i = ui_manager[0].CreateUIElement(SCREEN_CENTER + Vector2.up*200f,UIManager.SORT_HIGH2, UIElementType.CREDIT, s);
			ui_manager[0].ui_element [i].anim_state4 = this.credit_timer;
			ui_manager[0].ui_element [i].death_timer = this.credit_timer + 8f;
		}

		/// <summary>
		/// Particles are cleared every frame while a menu is shown.
		/// </summary>
		public void MenuUpdate()
		{
			ui_manager[0].Update(true);
			ui_manager[1].Update(true);
			particle_manager.DestroyAll();
			BackgroundUpdate();
		}

		/// <summary>
		/// Clears every manager and gameplay counter; with all set it also unpauses and resets
		/// pause_state.
		/// </summary>
		public void ResetGameplay(bool all)
		{
			ui_manager[0].DestroyAll();
			ui_manager[1].DestroyAll();
			player_manager.DestroyAll();
			enemy_manager.DestroyAll();
			projectile_manager.DestroyAll();
			item_manager.DestroyAll();
			cell_manager.ResetCells();
			particle_manager.DestroyAll();
			if (all)
			{
				paused = false;
				pause_state = 0;
			}

			session_timer = 0f;

			wave_timer = 0f;
			total_enemies_killed = 0;
			enemies_killed = 0;
				score_total = 0;

			player_hit_count = 0;

			score_multiplier = 10;

			// One life in a challenge, otherwise 4 in practice and 2 normally.
			num_lives = challenge >= 0 ? 1: practice ? 4 : 2;

			bombs_detonated = 0;
			bomb_kills = 0;
			combo_biggest = 0;
			total_bomb_kills = 0;

			wave_speed_bonus = 30000;
			wave_speed_timer = 60f;
			no_death_wave_streak = 0;

			shots_fired = 0L;
			shots_hit = 0L;
			shots_blocked = 0L;


		}

		/// <summary>
		/// Raises high_wave_unlocked to wave_num and, when it lands exactly on a stage start in
		/// start_wave[1] to start_wave[7], shows a 3.5 second message. Unlocking past a start
		/// without landing on it shows nothing.
		/// </summary>
		public void UnlockNextWave()
		{

			int old_wave_unlocked = stats.high_wave_unlocked;
			stats.high_wave_unlocked = Mathf.Max(wave_num,stats.high_wave_unlocked);

			if (old_wave_unlocked < stats.high_wave_unlocked)
			{

				for (int i = 1; i < 8; i++)
				{
					if (stats.high_wave_unlocked == start_wave[i])
					{
						int new_ui = ui_manager[0].CreateUIElement(SCREEN_CENTER + Vector2.up*(TOP_OFFSET-200),UIManager.SORT_MEDIUM2,UIElementType.JUST_TEXT_MINOR,"WAVE "+stats.high_wave_unlocked.ToString()+" START UNLOCKED!");
						ui_manager[0].ui_element[new_ui].death_timer = 3.5f;
						return;
					}
				}

			}

		}

	}
	
}
