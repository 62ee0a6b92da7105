/*
 * Runs the gameplay screen one frame at a time. A sub_state machine goes from reset, through
 * upgrade and spawn, into live play, then into one of several ending sequences and finally a
 * result menu. While paused is set, frames go to the tutorial, the upgrade menu or the pause menu
 * instead, and those menus hand control back by clearing paused. The same partial class also works
 * out upgrade counts, drives the per-frame background colour and audio-filter effects, and saves
 * and loads settings, achievements, stats and scoreboards through PreviewLabs.PlayerPrefs
 * wrappers.
 */
using UnityEngine;

namespace Ralvelia {
	public partial class RGame {
		
		public struct AtlasCoord {
			public int left;
			public int top;
			public int width;
			public int height;		
		}

		public struct AtlasCoordN {
			public int left;
			public int top;
			public int width;
			public int height;		
		}
		
		/// <summary>
		/// Per-frame entry point for gameplay. state_timer advances by FRAMETIME before the switch
		/// on every unpaused frame, and each transition resets it, so each state measures its own
		/// elapsed seconds. The managers update only when unpaused, while enemy and projectile
		/// sorting runs every frame.
		/// </summary>
		public void GameplayUpdate() {
			if (!paused) {
				state_timer += FRAMETIME;
				switch(sub_state) {
					case 0:
					case 1:
						// States 0 and 1 both rebuild the run from scratch. The last PlayerStart
						// argument is true only for state 0. The restart paths set sub_state 1
						// directly.
						ResetGameplay(true);
						spawn_flash = 1.1f;
						spawn_manager.PlayerStart(0,0,4,sub_state == 0);
						fade_fill = 1.1f;
						finished = false;
						LoadGoalScores();
						if (!ui_manager[0].TypeExists(UIElementType.LEVEL_PROGRESS)) {
							ui_manager[0].CreateUIElement(SCREEN_CENTER - Vector2.up*TOP_OFFSET,UIManager.SORT_MEDIUM1,UIElementType.LEVEL_PROGRESS);
						}
						d_player_move = d_player_move_display = 0;
						d_enemy_move = d_enemy_move_display = 0;
						// In wave mode the multiplier starts higher on later waves: wave 1 gives
						// 10 and wave 6 gives 20. Challenge mode starts at 10, re-arms the
						// one-time extra-life drop and schedules the first multiplier item 15
						// seconds in.
						if (challenge < 0) {
							score_multiplier = 10 + ((wave_num-1)*2);
							next_life_score = 500000;
						}
						else {
							extra_life = false;
							score_multiplier = 10;
							multi_timer = 15;							
						}
						sub_state = 2;
						interlude_shown = false;
						state_timer = 0;
						
						PlayGameplayMusicTrack();
						no_death_wave_streak = 0;
						break;
					case 2:
						// The tutorial pauses play; the paused branch below clears show_tutorial
						// once select is pressed more than one second after it opens.
						if (show_tutorial && state_timer > 1) {
							paused = true;
							pause_timer = 0;
							ui_manager[1].CreateUIElement(SCREEN_CENTER,UIManager.SORT_MEDIUM1,UIElementType.TUTORIAL);
							
						}
						// Interlude waves are wave-mode waves 1, 6, 11 and so on. The block
						// guarded by interlude_shown runs once per visit to state 2.
						if (InterludeWave(wave_num)) {
						
							if (!interlude_shown) {
								total_upgrades = GetTotalUpgrades(wave_num);
								old_d_player = d_player_move_display; old_d_enemy = d_enemy_move_display;
								spawn_manager.SpawnLevel();
								interlude_shown = true;
								audio.PlayCue(36);
								int int_index = ui_manager[0].CreateUIElement(SCREEN_CENTER - Vector2.up*(TOP_OFFSET-150),UIManager.SORT_MEDIUM3,UIElementType.INTERLUDE_SPEED);	
								ui_manager[0].ui_element[int_index].death_timer = 4;
								if (GetUpgradesLeft() > 0) {
									upgrade_now = true;
									new_upgrades = true;
								}
								else {
									upgrade_now = true;
									new_upgrades = false;
								}
							}
							// The interlude holds for 4 seconds, matching the death_timer of its
							// panel, before moving to the upgrade decision.
							if (state_timer > 4) {
								state_timer = 0;
								sub_state = 3;
							}
						}
						else {
							// Ordinary waves wait 1 second. upgrade_now is cleared here so state 3
							// decides from scratch.
							if (state_timer > 1) {
								upgrade_now = false;
								state_timer = 0;
								sub_state = 3;
							}
						}
						break;
					case 3:
						total_upgrades = GetTotalUpgrades(wave_num);
						// Challenges always open the upgrade menu. Waves open it only while
						// upgrade points remain unspent.
						if (challenge > -1 || GetUpgradesLeft() > 0) {
							upgrade_now = true;
						}
						// sub_state is already 4 when this pauses. The paused branch runs
						// UpgradeMenu until it clears paused, and the next unpaused frame then
						// spawns the level.
						if (upgrade_now) {
							pause_state = 0;
							paused = true;
							upgrading = true;
						}
						sub_state = 4;
						break;
					case 4:
						temp_wave = wave_num;
						if (challenge < 0) {
							achievements.AchieveMax(14,wave_num);
						}
						spawn_manager.SpawnLevel();
						sub_state = 5;
						// Wave 9 also shows a one-off six-second hint panel alongside the start
						// text.
						if (wave_num == 9) {
							int int_index = ui_manager[0].CreateUIElement(SCREEN_CENTER+Vector2.up*TOP_OFFSET,UIManager.SORT_HIGH1,UIElementType.JUST_TEXT,"ALSO DAMAGES SHIELDED ENEMIES","BALLISTICS MODE");	
							ui_manager[0].ui_element[int_index].death_timer = 6;
						}
						if (challenge < 0) {
							int int_index = ui_manager[0].CreateUIElement(SCREEN_CENTER+Vector2.up*(TOP_OFFSET-160),UIManager.SORT_HIGH2,UIElementType.JUST_TEXT,"WAVE "+wave_num+" START!");	
							ui_manager[0].ui_element[int_index].death_timer = 3;
						}
						else {
							int int_index = ui_manager[0].CreateUIElement(SCREEN_CENTER+Vector2.up*(TOP_OFFSET-160),UIManager.SORT_HIGH2,UIElementType.JUST_TEXT,GetChallengeName(challenge)+" START!");	
							ui_manager[0].ui_element[int_index].death_timer = 3;
						}
						break;
					case 5:
						// State 5 is live play. Challenge mode ends on a timer, and wave mode ends
						// on a kill count. Either mode can end in player death.
						wave_timer += FRAMETIME;
						session_timer += FRAMETIME;
						//the timer only matters for challenge mode!
						if (challenge > -1) {
							c_timer -= FRAMETIME;
							//when c_timer is 0, the player has beaten the challenge successfully
							c_speed = Mathf.Max(0, 1.0f - (c_timer/CHALLENGE_TIME));
							spawn_manager.ScaleChallenge(c_speed);
							multi_timer -= FRAMETIME;
							// After the first 15-second wait, a multiplier item drops about every
							// 15.15 seconds for the rest of the challenge.
							if (multi_timer <= 0) {
								item_manager.CreateItem(RandomArenaPosition(100,300),ItemType.MULTIPLIER);
								multi_timer = 15.15f;
							}
							// The extra_life flag makes the extra-life item drop only once, the
							// first frame past half time.
							if (!extra_life && c_timer < CHALLENGE_TIME*0.5f) {
								extra_life = true;
								item_manager.CreateItem(RandomArenaPosition(100,200),ItemType.EXTRA);
							}
							//text cue: challenge complete
							if (c_timer <= 0) {
								achievements.AchieveAdd(16);
								audio.PlayCuePitchedVolume(35,0.5f,1);
								audio.PlayCuePitchedVolume(35,-0.5f,1);
								state_timer = 0; finished = true; sub_state = 9;
								int int_index = ui_manager[0].CreateUIElement(SCREEN_CENTER-Vector2.up*(20),UIManager.SORT_HIGH2,UIElementType.JUST_TEXT,GetChallengeName(challenge)+" COMPLETE!");	
								ui_manager[0].ui_element[int_index].death_timer = 4;
								// With 2 lives left, el_bonus is 12500*3 = 37500. The panels show
								// each bonus scaled by score_multiplier/10, so a multiplier of 20
								// shows the 50000 completion bonus as 100000. AddScore receives
								// the unscaled sum.
								int el_bonus = (12500 * (1+num_lives));
								int comp_bonus = 50000;
								int_index = ui_manager[0].CreateUIElement(SCREEN_CENTER+Vector2.up*(20),UIManager.SORT_HIGH2,UIElementType.JUST_TEXT_MINOR,"COMPLETION BONUS     "+ConvertToScore(comp_bonus*score_multiplier/10));	
								ui_manager[0].ui_element[int_index].death_timer = 4.25f;
								int_index = ui_manager[0].CreateUIElement(SCREEN_CENTER+Vector2.up*(60),UIManager.SORT_HIGH2,UIElementType.JUST_TEXT_MINOR,"EXTRA LIVES BONUS     "+ConvertToScore(el_bonus*score_multiplier/10));	
								ui_manager[0].ui_element[int_index].death_timer = 4.5f;
								
								AddScore(el_bonus + comp_bonus,true);
							}
						}
						else {
							// The speed bonus drains 1 per second solo and 1.3 per second in
							// two-player. Starting from 60, 20 solo seconds leave 40, which gives
							// a bonus of 40*500 = 20000.
							wave_speed_timer = Mathf.Max(0, wave_speed_timer - FRAMETIME*(!two_player ? 1 : 1.3f));
							wave_speed_bonus = ((int)(wave_speed_timer)) * 500;
							//continually available bonuses during a wave...
							if (!multiplier_spawned && !practice && enemies_killed >= multiplier_spawn) {
								item_manager.CreateItem(RandomArenaPosition(100,300),ItemType.MULTIPLIER);
								multiplier_spawned = true;
							}
							if (enemies_killed >= d_kill_goal) {
								//perfect end of wave! can't help it
								no_death_wave_streak++;
								achievements.AchieveMax(12,no_death_wave_streak);
								achievements.AchieveAdd(13);
								state_timer = 0;
								enemies_killed = 0;
								audio.PlayCue(35);
								int int_index = ui_manager[0].CreateUIElement(SCREEN_CENTER+Vector2.up*(TOP_OFFSET-120),UIManager.SORT_HIGH2,UIElementType.JUST_TEXT,"WAVE "+wave_num+" COMPLETE!");	
								ui_manager[0].ui_element[int_index].death_timer = 3;
								// Practice stops at wave 40. Finishing wave 40 or later in
								// practice goes to the practice-complete clear instead of the next
								// wave.
								if (!practice || wave_num < 40) {
									wave_num++;
									wave_change_fade = 1.0f;
									sub_state = 6;
								}
								else {
									sub_state = 7;
									ui_manager[0].CreateUIElement(SCREEN_CENTER+Vector2.up*(TOP_OFFSET),UIManager.SORT_HIGH2,UIElementType.JUST_TEXT,"PRACTICE COMPLETE!");	
								}
								
								if (!practice) {
									// The perfect and speed bonuses apply outside practice only.
									// player_hit_count is then cleared for the next wave.
									if (player_hit_count == 0) {
										int_index = ui_manager[0].CreateUIElement(SCREEN_CENTER+Vector2.up*(TOP_OFFSET-80),UIManager.SORT_HIGH1,UIElementType.JUST_TEXT_MINOR,"PERFECT WAVE BONUS     "+ConvertToScore(10000*score_multiplier/10));	
										ui_manager[0].ui_element[int_index].death_timer = 3.5f;
										AddScore(10000,true);
									}
									if (wave_speed_bonus > 0) {
										int_index = ui_manager[0].CreateUIElement(SCREEN_CENTER+Vector2.up*(TOP_OFFSET-40),UIManager.SORT_HIGH1,UIElementType.JUST_TEXT_MINOR,"WAVE SPEED BONUS     "+ConvertToScore(wave_speed_bonus*score_multiplier/10));	
										ui_manager[0].ui_element[int_index].death_timer = 3.5f;
										AddScore(wave_speed_bonus,true);
									}
								}
								player_hit_count = 0;
							}
						}
					
						// finished blocks the death check once a challenge is complete, so its
						// clear sequence can't also become a death.
						if (!finished && player_manager.Killed()) {
							AddToLifetimeScore();
							state_timer = 0; sub_state = 8; brightness_overload = 1; death_filter = 0.1f;
						}
					
						break;
					case 7: //practice complete clear
						player_manager.MakeInvulnerable();
						// The blast radius grows with time: at 2 seconds it is 0.8 arena widths.
						// Kills are held at 0 so play cannot register another wave clear.
						float player_explode_size = arena_width*state_timer*0.4f;
						ScreenClear(player_explode_size);
						CreateExplosion(SCREEN_CENTER,player_explode_size,player_explode_size*1.2f,0.1f,false);
						enemies_killed = 0;
						// After 3 seconds, lives are zeroed and the result menu opens at
						// pause_state 0.
						if (state_timer > 3) {
							pause_state = 0;
							num_lives = 0;
							player_manager.ExplodeAll();
							sub_state = 10; state_timer = 0;
						}
						break;
					case 9: //challenge complete
						player_manager.MakeInvulnerable();
						player_explode_size = arena_width*state_timer*0.4f;
						ScreenClear(player_explode_size);
						CreateExplosion(SCREEN_CENTER,player_explode_size,player_explode_size*1.2f,0.1f,false);
						// Challenge completion also counts the win and adds the run to the
						// lifetime score before the result menu.
						if (state_timer > 3) {
							pause_state = 0;
							num_lives = 0;
							player_manager.ExplodeAll();
							sub_state = 10; state_timer = 0;
							stats.defeated_challenges++;		
							AddToLifetimeScore();								
						}
						break;
					case 6: //wave cleared out
						session_timer += FRAMETIME;
						// The wave-cleared blast grows slightly faster than the others (0.42
						// instead of 0.4).
						player_explode_size = arena_width*state_timer*0.42f;
						CreateExplosion(SCREEN_CENTER,player_explode_size,player_explode_size*1.2f,0.1f,false);
						ScreenClear(player_explode_size);
						// After 1.5 seconds, the next wave starts back at state 2 with wave_num
						// already advanced. The speed bonus is rearmed at 60 seconds, worth 30000.
						if (state_timer > 1.5f) {
							stats.defeated_waves++;				 
							wave_speed_timer = 60; wave_speed_bonus = 30000;
							sub_state = 2; 
							interlude_shown = false; state_timer = 0;
							UnlockNextWave();
							// Practice runs gain an extra-life item on every even wave reached.
							if (wave_num % 2 == 0 && practice) {
								item_manager.CreateItem(RandomArenaPosition(100,200),ItemType.EXTRA);
							}
						}
						break;
					case 8: //PLAYER DEATH
						player_explode_size = arena_width*state_timer*0.4f;
						CreateExplosion(SCREEN_CENTER,player_explode_size,player_explode_size*1.2f,0.1f,false);
						// Brightness drops from 1 to 0.5 over the 2-second death sequence.
						// death_filter climbs 0.02 per frame, which outpaces the decay in
						// BackgroundUpdate.
						brightness_overload = 1-state_timer*0.25f;
						death_filter = Mathf.Min(1,death_filter + 0.02f);
						if (state_timer >= 2) {
							enemy_manager.DestroyAllExplode();
							pause_state = 0;
							sub_state = 10; //pause menu
						}
						break;
					case 10: //pause/result menu
						// pause_menu false marks this as the result menu, so Quit there skips the
						// confirmation and the lifetime-score add.
						pause_menu = false;
						// PauseMenu returns true only when Resume is chosen. That restarts from
						// state 1, and in wave mode wave_num is first moved by
						// GetClosestWaveRestart.
						if (PauseMenu()) {
							if (challenge < 0) {
								wave_num = GetClosestWaveRestart(wave_num);
								wave_change_fade = 1.0f;
							}
							paused = false;
							sub_state = 1;
						}
						break;
				}
				// Pausing by touch button 0 or Escape works only while player 0 is alive.
				// pause_state 0 makes PauseMenu build its UI on the next frame.
				if (player_manager.player[0].alive) {
					if (input.button_touch[0] || Input.GetKeyDown(KeyCode.Escape)) {
						paused = true;
						pause_state = 0;
						pause_timer = 0;
						//Cue: Item Collect
						audio.PlayCue(33);
					}
				}
				if (cheats) {
					if (Input.GetKeyDown(KeyCode.Tab)) {
						// Setting kills to the goal makes state 5 finish the wave on the next
						// frame.
						enemies_killed = d_kill_goal;
					}
				}
				ResetSoundCounts();
				player_manager.Update();
				enemy_manager.Update();
				projectile_manager.Update();
				spawn_manager.Update();
				item_manager.Update();
				particle_manager.Update();
				ui_manager[0].Update(true);
				ui_manager[1].Update(true);
				BackgroundUpdate();
				
			}
			else {
				//pause (in gameplay)
				if (show_tutorial) {
					//tutorial is up
					pause_timer += FRAMETIME;
					// The tutorial can be dismissed only after 1 second, and only when
					// count_select equals 1.
					if (pause_timer > 1 && input.count_select == 1) {
						ui_manager[1].DestroyAll();
						paused = false;
						show_tutorial = false;
						audio.PlayCue(34);
					}
					ui_manager[1].Update(true);					
				}
				else if (upgrading) {
					// pause_menu true tells PauseMenu it was opened mid-play, so Quit asks for
					// confirmation first.
					pause_menu = true;
					UpgradeMenu();
				}
				else {
					pause_menu = true;
					PauseMenu();
				}
				RandomizedBlend();
			}
			enemy_manager.SortEnemies();
			projectile_manager.SortProjectiles();
		}
		
		/// <summary>
		/// Draws the arena-clearing burst at radius size. It also sets camera shake and an orange
		/// background flash from state_timer, so callers should reset state_timer when their
		/// sequence begins.
		/// </summary>
		public void ScreenClear(float size) {
			particle_manager.CreateStreakExplosionOffset(SCREEN_CENTER,10,3,7.5f,C_p1,C_p3,-0.6f,-0.5f,(Vector2.right*1.8f)+(Vector2.up * 25),size,55);		
			particle_manager.CreateGradientDebris(SCREEN_CENTER,10,2.5f,4,C_p1,C_p3,-0.7f,-0.6f,3,25,35,0,0,size,59);
			// strength peaks at 1 when state_timer is 1 and is 0 at 0 and 2, so the shake and orange
			// flash rise and fall over the first two seconds.
			float strength = 1-Mathf.Abs(1-state_timer);
			if (strength > 0) {
				camera.PlayShake(CameraShakeType.STEEP_0,strength*0.3f,true);
				if (challenge < 0) {
					// Max keeps any stronger flash already running rather than cutting it short.
					orange_flash = Mathf.Max(strength*strength*0.25f,orange_flash);
				}
				else {
					orange_flash = Mathf.Max(strength*strength*0.4f,orange_flash);
				}
			}
		}
		
		/// <summary>
		/// True only in wave mode, for waves 1, 6, 11 and so on. These are the waves that show the
		/// interlude panel.
		/// </summary>
		public bool InterludeWave(int wave) {
			if (challenge < 0 && wave %5 == 1) {
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Every challenge counts as an upgrade wave. Otherwise only waves where wave%5 is 1 do.
		/// </summary>
		public bool UpgradeWave(int wave) {
			if (challenge > -1) {
				return true;
			}
			else if (wave%5 == 1) {
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// option_music 1 selects track 1. Any other value selects track 2.
		/// </summary>
		public void PlayGameplayMusicTrack() {
			if (option_music == 1) {
				PlayMusicTrack(1);
			}
			else {
				PlayMusicTrack(2);
			}
		}
		
		/// <summary>
		/// Challenges always get 10 points. In wave mode the count steps with wave_num: 2 through
		/// wave 5, then one more every five waves up to 9 at waves 36–40, then one more every ten
		/// waves, capping at 16 from wave 101. For example, wave 23 gives 6.
		/// </summary>
		public int GetWaveUpgrades(int wave) {
			if (challenge > -1) {
				return 10;
			}
			else if (wave_num < 6) {
				return 2;
			}
			else if (wave_num < 11) {
				return 3;
			}
			else if (wave_num < 16) {
				return 4;
			}
			else if (wave_num < 21) {
				return 5;
			}
			else if (wave_num < 26) {
				return 6;
			}
			else if (wave_num < 31) {
				return 7;
			}
			else if (wave_num < 36) {
				return 8;
			}
			else if (wave_num < 41) {
				return 9;
			}
			else if (wave_num < 51) {
				return 10;
			}
			else if (wave_num < 61) {
				return 11;
			}
			else if (wave_num < 71) {
				return 12;
			}
			else if (wave_num < 81) {
				return 13;
			}
			else if (wave_num < 91) {
				return 14;
			}
			else if (wave_num < 101) {
				return 15;
			}
			else {
				return 16;
			}
			
		}
		
		/// <summary>
		/// Adds the achievement bonus on top of the per-wave points. States 2 and 3 store this sum
		/// in total_upgrades.
		/// </summary>
		public int GetTotalUpgrades(int wave) {
			return GetWaveUpgrades(wave) + GetAchievementUpgrades();
		}
		
		/// <summary>
		/// Fewer than 10 achievements give 0 extra points, 10–19 give 1, and 20 or more give 2.
		/// </summary>
		public int GetAchievementUpgrades() {			
			int count = achievements.GetAchievementCount();
			if (count < 10) {
				return 0;
			}
			else if (count < 20) {
				return 1;
			}
			return 2;
		}
		
		/// <summary>
		/// Upgrade menu run from the paused branch. pause_state 0 builds the background, 1 reads
		/// choices, and 2 tears it down and clears paused, which lets GameplayUpdate continue into
		/// spawning.
		/// </summary>
		public void UpgradeMenu() {
			if (pause_state == 1) {
				MouseSelectUpdate2();
			}			
			pause_timer += FRAMETIME;
			switch (pause_state) {
				case 0:
					ui_manager[1].CreateUIElement(SCREEN_CENTER,UIManager.SORT_HIGH2,UIElementType.UPGRADE_BG);
					menu_selection2 = -1;
					pause_state = 1;
					pause_timer = 0;
					break;
				case 1:
					// Selections 0–9 are upgrade slots and 10 confirms. menu_selection2 goes back
					// to -1 after a cycle, so a further select matches no case until a new
					// selection is made.
					if (input.PushedSelect(10)) {
						switch (menu_selection2) {
							case 0:
							case 1:
							case 2:
							case 3:
							case 4:
							case 5:
							case 6:
							case 7:
							case 8:
							case 9:
								CyclePlayerUpgrade(menu_selection2);
								menu_selection2 = -1;
								break;
							case 10:
								pause_state = 2;
								pause_timer = 0;
								audio.PlayCue(33);
								break;
						}
					}
					break;
				case 2:
					ui_manager[1].DestroyType(UIElementType.UPGRADE_BG);
					upgrading = false;
					pause_state = 0;
					pause_timer = 0;
					paused = false;
					break;
			}
			ui_manager[1].Update(true);
			ui_manager[0].Update(true);
		}
		
		/// <summary>
		/// Cycles one slot of player 0 through levels 0, 1 and 2.
		/// </summary>
		public void CyclePlayerUpgrade(int slot) {
			// With no points left, a slot can only be cleared to 0, which frees its points. An
			// empty slot plays cue 30 instead.
			if (GetUpgradesLeft() == 0) {
				if (player_manager.player[0].upgrades[slot] == 0) {
					audio.PlayCue(30);
				}
				else {
					player_manager.player[0].upgrades[slot] = 0;
					audio.PlayCue(45);
				}
			}
			else {
				// With points left, the level wraps: 2 goes to 0, with a pitched cue per level.
				player_manager.player[0].upgrades[slot] = (player_manager.player[0].upgrades[slot]+1)%3;
				if (player_manager.player[0].upgrades[slot] == 0) {
					audio.PlayCue(45);
				}
				else if (player_manager.player[0].upgrades[slot] == 1) {
					audio.PlayCuePitchedVolume(44,-0.05f,1);
				}
				else {
					audio.PlayCuePitchedVolume(44,0.05f,1);
				}
			}

		}
		
		/// <summary>
		/// Shared pause and result menu. It returns true only on Resume, which state 10 of
		/// GameplayUpdate uses to restart. States 0–4 are the main menu and quit flow, 5–8 are the
		/// options screens and 9 returns to the main menu.
		/// </summary>
		public bool PauseMenu() {
			// Options screens (state 5 and up) use the second mouse handler. States 2–4 use the
			// first, and states 0–1 read no mouse input.
			if (pause_state > 4) {
				MouseSelectUpdate2();
			}
			else if (pause_state > 1) {
				MouseSelectUpdate();
			}
			pause_timer += FRAMETIME;
			switch (pause_state) {
				case 0:
					//init menu
					pause_ui = ui_manager[1].CreateUIElement(SCREEN_CENTER,UIManager.SORT_HIGH2,UIElementType.PAUSE_MENU);
					pause_state = 1;
					pause_timer = 0;
					menu_selection = -1;
					temp_wave = wave_num;
					break;
				case 1:
					//buffer time
					if (pause_timer > 0.1f) {
						pause_state = 2;
					}
					break;
				case 2:
					if (input.PushedSelect(0)) {
						switch (menu_selection) {
							case 0:
								//RESUME GAME!
								pause_state = 0;
								paused = false;
								ui_manager[1].DestroyAll();
								//play ITEM COLLECT
								audio.PlayCue(33);
								ui_manager[1].Update(true);
								return true;
							case 1:
								//QUIT TO MENU
								if (pause_menu) {
									pause_state = 3;
									menu_selection = 1;
								}
								else {
									pause_state = 4;
								}
								//play ITEM COLLECT
								audio.PlayCue(33);
								break;
							case 2:
								// Cycles the tips index, wrapping at pause_tips_count.
								pause_tips_index = (pause_tips_index+1)%pause_tips_count;
								audio.PlayCue(34);
								break;
							case 3:
								//RESTART
								ui_manager[1].DestroyAll();
								paused = false;
								pause_state = 0;
								sub_state = 1;
								audio.PlayCue(33);
								break;
							case 4:
								//OPTIONS
								ui_manager[1].DestroyAll();
								pause_state = 5;
								pause_timer = 0;
								menu_selection2 = -1;
								audio.PlayCue(33);
								break;
							default:
								break;
						}
					}
					break;
				case 3:
					if (input.PushedSelect(1)) {
						switch (menu_selection) {
							case 0:
								pause_state = 4;
								//play ITEM COLLECT
								audio.PlayCue(33);
								// pause_ui stays -1-checked before indexing, so a missing pause
								// panel is skipped.
								if (pause_ui > -1) {
									ui_manager[1].ui_element[pause_ui].anim_state3 = 1;
								}
								break;
							case 1:
								pause_state = 2;
								menu_selection = -1;
								//play ITEM COLLECT
								audio.PlayCue(33);
								break;
						}
					}
					break;
				case 4:
					//back to menu button
					if (pause_menu) {
						AddToLifetimeScore();
					}
					SaveToDevice();
					ReturnToMenu();
					break;
				case 5:
					//entered option
					if (pause_timer > 0) {
						ui_manager[1].CreateUIElement(SCREEN_CENTER,UIManager.SORT_HIGH2,UIElementType.OPTIONS_MENU);
						pause_state = 6;
					}
					break;
				case 6:
					OptionsMenuUpdate1();
					break;
				case 7:
					OptionsMenuUpdate2();
					break;
				case 8:
					OptionsMenuUpdate3();
					break;
				case 9:
					//reset everything
					if (pause_timer > 0) {
						pause_state = 0;
						pause_timer = 0;
						menu_selection = -1;
					}
					break;
			}
			ui_manager[1].Update(true);
			return false;
		}
	
		/// <summary>
		/// Picks the select screen that matches the mode, then resets sub_state so gameplay starts
		/// from state 0 next time.
		/// </summary>
		public void ReturnToMenu() {
			if (challenge < 0) {
				next_game_state = GameState.GS_WAVES_SELECT;
			}
			else {
				next_game_state = GameState.GS_CHALLENGE_SELECT;
			}
			sub_state = 0;
			ResetGameplay(false);
		}
	
		/// <summary>
		/// Per-frame background, audio-filter and counter upkeep, called from the unpaused branch
		/// after the managers update.
		/// </summary>
		public void BackgroundUpdate() {
			// brightness_overload fades 0.75 per second, so a full 1 clears in about 1.33 seconds.
			brightness_overload = Mathf.Max(0,Mathf.Min(1,brightness_overload - FRAMETIME * 0.75f));
			// death_filter decays per FRAMETIME_RATIO unit, and its value drives the music filter
			// each frame.
			death_filter = Mathf.Max(0,Mathf.Min(1,death_filter - 0.005f*FRAMETIME_RATIO));
			audio.AdjustMusicFilter(death_filter);
			// pulse wraps at DEGREES_360 and pulse_out maps its sine into the range 0 to 1.
			pulse = (pulse + 0.05f*FRAMETIME_RATIO)%DEGREES_360;
			pulse_out = 0.5f+0.5f*Mathf.Sin(pulse);
			FadeUI();
			// These counters cycle 0–1, 0–2 and 0–3 for effects that alternate across frames.
			frame_counter_2 = 1-frame_counter_2;
			frame_counter_3 = (frame_counter_3 + 1) % 3;
			frame_counter_4 = (frame_counter_4 + 1) % 4;
			RandomizedBlend();
			
			// The colour starts from black each frame and blends up to 80% toward purple, then
			// orange. Orange applies last, so it wins when both are active. For example,
			// orange_flash 0.25 gives a 20% blend that fades out in about 0.42 seconds.
			C_bg = C_black;
			if (purple_flash > 0) {
				C_bg = Color.Lerp(C_bg,C_purple4,purple_flash*0.8f);
			}
			if (orange_flash > 0) {
				C_bg = Color.Lerp(C_bg,C_orange5,orange_flash*0.8f);
			}
			game_manager.camera_script.the_camera.backgroundColor = C_bg;
			purple_flash = Mathf.Clamp(purple_flash - FRAMETIME*1,0,1);
			orange_flash = Mathf.Clamp(orange_flash - FRAMETIME*0.6f,0,1);
		}
		
		/// <summary>
		/// Refills 20 rand_blend slots with values in [0, 1]. It runs each frame both paused and
		/// unpaused.
		/// </summary>
		public void RandomizedBlend() {
			for (int i = 0; i < 20; i++) {
				rand_blend[i] = UnityEngine.Random.Range(0,1.0f);
			}
		}
		
		/// <summary>
		/// Each key is read with the current value as its fallback, so keys never saved leave the
		/// existing defaults untouched. Key names must match SaveToDevice exactly.
		/// </summary>
		public void LoadFromDevice() {
			//load achievements
			for (int i = 0; i < Achievements.NUM_ACHIEVEMENTS; i++) {
				achievements.achieve_value[i] = LocalGetLong("ACH_VALUE"+i,achievements.achieve_value[i]);
				achievements.achieve_complete[i] = LocalGetBool("ACH_COMPLETE"+i,achievements.achieve_complete[i]);
			}
			for (int i = 0; i < achievements.variety_challenge_score.Length; i++) {
				achievements.variety_challenge_score[i] = LocalGetBool("ACH_VARIETY_CHALLENGE_SCORE"+i,achievements.variety_challenge_score[i]);
			}
			option_music = LocalGetInt("option_music",option_music);
			option_sfx = LocalGetBool("option_sfx",option_sfx);
			option_icloud = LocalGetBool("option_icloud",option_icloud);
			option_autofire = LocalGetBool("option_autofire",option_autofire);
			UnityManager.itexture = LocalGetInt("itexture",UnityManager.itexture);
			UnityManager.itexture_ui = LocalGetInt("itexture_ui",UnityManager.itexture_ui);
			UnityManager.iparticles = LocalGetInt("iparticles",UnityManager.iparticles);
			input.ls_sensitivity = LocalGetInt("ls_sensitivity",input.ls_sensitivity);
			input.rs_sensitivity = LocalGetInt("rs_sensitivity",input.rs_sensitivity);
			input.ls_buffer = LocalGetInt("ls_buffer",input.ls_buffer);
			input.rs_buffer = LocalGetInt("rs_buffer",input.rs_buffer);

			input.flip_controls = LocalGetBool("flip_controls",input.flip_controls);
			input.dynamic_controls = LocalGetBool("dynamic_controls",input.dynamic_controls);
			input.right_stick_center.x = LocalGetInt("right_stick_centerx",(int)input.right_stick_center.x);
			input.right_stick_center.y = LocalGetInt("right_stick_centery",(int)input.right_stick_center.y);
			input.left_stick_center.x = LocalGetInt("left_stick_centerx",(int)input.left_stick_center.x);
			input.left_stick_center.y = LocalGetInt("left_stick_centery",(int)input.left_stick_center.y);
			input.button_pos[1].x = LocalGetInt("button_pos1x",(int)input.button_pos[1].x);
			input.button_pos[1].y = LocalGetInt("button_pos1y",(int)input.button_pos[1].y);

			show_tutorial = LocalGetBool("show_tutorial",show_tutorial);
			
			stats.high_wave_unlocked = LocalGetInt("high_wave_unlocked",stats.high_wave_unlocked);
			stats.lifetime_score = LocalGetLong("lifetime_score",stats.lifetime_score);
			stats.lifetime_kills = LocalGetLong("lifetime_kills",stats.lifetime_kills);
			stats.lifetime_playtime = LocalGetLong("lifetime_playtime",stats.lifetime_playtime);
			stats.defeated_waves = LocalGetLong("defeated_waves",stats.defeated_waves);
			stats.defeated_challenges = LocalGetLong("defeated_challenges",stats.defeated_challenges);

			// Scoreboards are stored flat: SCOREBOARDS*Stats.MAX_LOCALS entries, each with a score
			// and an extras string.
			for (int i = 0; i < SCOREBOARDS*Stats.MAX_LOCALS; i++) {
				stats.local_scores[i] = LocalGetLong("local_scores"+i,stats.local_scores[i]);
				stats.local_extras[i] = LocalGetString("local_extras"+i,stats.local_extras[i]);
			}
			
			more_games_version = LocalGetInt("more_games_version",more_games_version);
			rate_the_game_time = LocalGetInt("rate_the_game_time",rate_the_game_time);			
			rate_the_game_done = LocalGetBool("rate_the_game_done",rate_the_game_done);

		}
		
		/// <summary>
		/// Writes the same keys LoadFromDevice reads, then calls LocalFlush after the last set.
		/// </summary>
		public void SaveToDevice() {
			for (int i = 0; i < Achievements.NUM_ACHIEVEMENTS; i++) {
				LocalSetLong("ACH_VALUE"+i,achievements.achieve_value[i]);
				LocalSetBool("ACH_COMPLETE"+i,achievements.achieve_complete[i]);
			}
			for (int i = 0; i < achievements.variety_challenge_score.Length; i++) {
				LocalSetBool("ACH_VARIETY_CHALLENGE_SCORE"+i,achievements.variety_challenge_score[i]);
			}
			LocalSetInt("option_music",option_music);
			LocalSetBool("option_sfx",option_sfx);
			LocalSetBool("option_icloud",option_icloud);
			LocalSetBool("option_autofire",option_autofire);
			LocalSetInt("ls_sensitivity",input.ls_sensitivity);
			LocalSetInt("rs_sensitivity",input.rs_sensitivity);
			LocalSetInt("ls_buffer",input.ls_buffer);
			LocalSetInt("rs_buffer",input.rs_buffer);
			LocalSetBool("flip_controls",input.flip_controls);
			LocalSetBool("dynamic_controls",input.dynamic_controls);
			LocalSetInt("right_stick_centerx",(int)input.right_stick_center.x);
			LocalSetInt("right_stick_centery",(int)input.right_stick_center.y);
			LocalSetInt("left_stick_centerx",(int)input.left_stick_center.x);
			LocalSetInt("left_stick_centery",(int)input.left_stick_center.y);
			LocalSetInt("button_pos1x",(int)input.button_pos[1].x);
			LocalSetInt("button_pos1y",(int)input.button_pos[1].y);

			LocalSetInt("itexture",UnityManager.itexture);
			LocalSetInt("itexture_ui",UnityManager.itexture_ui);
			LocalSetInt("iparticles",UnityManager.iparticles);
			
			LocalSetBool("show_tutorial",show_tutorial);

			//save scoreboards
			//ONLY the top 10 scores per scoreboard are actually saved to memory...
			for (int i = 0; i < SCOREBOARDS*Stats.MAX_LOCALS; i++) {
				LocalSetLong("local_scores"+i,stats.local_scores[i]);
				LocalSetString("local_extras"+i,stats.local_extras[i]);
			}
			
			LocalSetInt("high_wave_unlocked",stats.high_wave_unlocked);
			LocalSetLong("lifetime_score",stats.lifetime_score);
			LocalSetLong("lifetime_kills",stats.lifetime_kills);
			LocalSetLong("lifetime_playtime",stats.lifetime_playtime);
			LocalSetLong("defeated_waves",stats.defeated_waves);
			LocalSetLong("defeated_challenges",stats.defeated_challenges);
			LocalSetInt("more_games_version",more_games_version);
			LocalSetInt("rate_the_game_time",rate_the_game_time);			
			LocalSetBool("rate_the_game_done",rate_the_game_done);

			LocalFlush();	
		}
		
		/// <summary>
		/// Called once at the end of SaveToDevice, after all the Set calls.
		/// </summary>
		public void LocalFlush() {
			PreviewLabs.PlayerPrefs.Flush();
		}

		/// <summary>
		/// The HasKey check returns default_value for absent keys instead of reading them.
		/// </summary>
		public long LocalGetLong(string s,long default_value) {
			if (PreviewLabs.PlayerPrefs.HasKey(s)) {
				return PreviewLabs.PlayerPrefs.GetLong(s);
			}
			else {
				return default_value;
			}			
		}
		
		public int LocalGetInt(string s,int default_value) {
			if (PreviewLabs.PlayerPrefs.HasKey(s)) {
				return PreviewLabs.PlayerPrefs.GetInt(s);
			}
			else {
				return default_value;
			}			
		}
		
		public float LocalGetFloat(string s,float default_value) {
			if (PreviewLabs.PlayerPrefs.HasKey(s)) {
				return PreviewLabs.PlayerPrefs.GetFloat(s);
			}
			else {
				return default_value;
			}			
		}

		/// <summary>
		/// Unlike the other getters, this passes the default straight to GetString rather than
		/// checking HasKey first.
		/// </summary>
		public string LocalGetString(string s,string default_value) {
			return PreviewLabs.PlayerPrefs.GetString(s,default_value);					
		}
		
		public bool LocalGetBool(string s,bool default_value) {
			if (PreviewLabs.PlayerPrefs.HasKey(s)) {
				return PreviewLabs.PlayerPrefs.GetBool(s);
			}
			else {
				return default_value;
			}			
		}
		
		/// <summary>
		/// These setters only forward to PreviewLabs.PlayerPrefs. SaveToDevice follows them with
		/// LocalFlush.
		/// </summary>
		public void LocalSetLong(string s, long new_value) {
			PreviewLabs.PlayerPrefs.SetLong(s,new_value);
		}
	
		public void LocalSetInt(string s, int new_value) {
			PreviewLabs.PlayerPrefs.SetInt(s,new_value);
		}
		public void LocalSetFloat(string s, float new_value) {
			PreviewLabs.PlayerPrefs.SetFloat(s,new_value);
		}
		
		public void LocalSetString(string s, string new_value) {
			PreviewLabs.PlayerPrefs.SetString(s,new_value);
		}
		
		public void LocalSetBool(string s, bool new_value) {
			PreviewLabs.PlayerPrefs.SetBool(s,new_value);
		}
	}
}
