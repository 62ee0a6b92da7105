/*
 * Turns the game's state into draw calls each frame, and fills the tables of source rectangles
 * those sprites are cut from. InitAtlas and InitAtlasN fill the two coordinate tables. InitDrawing
 * copies five render layer handles from game_manager, and Draw needs those handles set first. Draw
 * picks the menu path or the gameplay path from game_state, and both walk the same five layers in
 * the same order (url_base, url_add, url_base2, url_rr, url_top), each wrapped in a
 * StartDrawing/EndDrawing pair. The gameplay helpers read the player, enemy, projectile, particle
 * and item managers, and DrawButton and DrawSpawnFlash also decay shared flash timers as they
 * draw.
 */
using UnityEngine;

namespace Ralvelia
{
	public partial class RGame
	{
		/// <summary>
		/// Fills indexes 0 to 60 of atlas_coordinates, 61 entries in all, each with a left, top,
		/// width and height; the array needs at least 61 elements or an IndexOutOfRangeException is
		/// thrown. Entries are set by index, not by place on the sheet, so neighbouring indexes can
		/// sit far apart: entry 0 is at left 713 and entry 1 at 647, on the same top of 651. Most
		/// entries are squares 64 or 128 wide, but a few are strips such as 512 by 106 or 16 by
		/// 128.
		/// </summary>
		public void InitAtlas()
		{
			atlas_coordinates[0].left = 713;			
			atlas_coordinates[0].top = 651;
			atlas_coordinates[0].width = 64;
			atlas_coordinates[0].height = 64;

			atlas_coordinates[1].left = 647;			
			atlas_coordinates[1].top = 651;
			atlas_coordinates[1].width = 64;
			atlas_coordinates[1].height = 64;

			atlas_coordinates[2].left = 779;			
			atlas_coordinates[2].top = 651;
			atlas_coordinates[2].width = 64;
			atlas_coordinates[2].height = 64;

			atlas_coordinates[3].left = 911;			
			atlas_coordinates[3].top = 689;
			atlas_coordinates[3].width = 64;
			atlas_coordinates[3].height = 64;

			atlas_coordinates[4].left = 845;			
			atlas_coordinates[4].top = 651;
			atlas_coordinates[4].width = 64;
			atlas_coordinates[4].height = 64;

			atlas_coordinates[5].left = 581;			
			atlas_coordinates[5].top = 651;
			atlas_coordinates[5].width = 64;
			atlas_coordinates[5].height = 64;

			atlas_coordinates[6].left = 67;			
			atlas_coordinates[6].top = 583;
			atlas_coordinates[6].width = 64;
			atlas_coordinates[6].height = 64;

			atlas_coordinates[7].left = 1;			
			atlas_coordinates[7].top = 583;
			atlas_coordinates[7].width = 64;
			atlas_coordinates[7].height = 64;

			atlas_coordinates[8].left = 133;			
			atlas_coordinates[8].top = 583;
			atlas_coordinates[8].width = 64;
			atlas_coordinates[8].height = 64;

			atlas_coordinates[9].left = 911;			
			atlas_coordinates[9].top = 623;
			atlas_coordinates[9].width = 64;
			atlas_coordinates[9].height = 64;

			atlas_coordinates[10].left = 515;			
			atlas_coordinates[10].top = 651;
			atlas_coordinates[10].width = 64;
			atlas_coordinates[10].height = 64;

			atlas_coordinates[11].left = 515;			
			atlas_coordinates[11].top = 717;
			atlas_coordinates[11].width = 64;
			atlas_coordinates[11].height = 64;

			atlas_coordinates[12].left = 515;			
			atlas_coordinates[12].top = 783;
			atlas_coordinates[12].width = 64;
			atlas_coordinates[12].height = 64;

			atlas_coordinates[13].left = 911;			
			atlas_coordinates[13].top = 755;
			atlas_coordinates[13].width = 64;
			atlas_coordinates[13].height = 64;

			atlas_coordinates[14].left = 581;			
			atlas_coordinates[14].top = 783;
			atlas_coordinates[14].width = 64;
			atlas_coordinates[14].height = 64;

			atlas_coordinates[15].left = 713;			
			atlas_coordinates[15].top = 783;
			atlas_coordinates[15].width = 64;
			atlas_coordinates[15].height = 64;

			atlas_coordinates[16].left = 647;			
			atlas_coordinates[16].top = 783;
			atlas_coordinates[16].width = 64;
			atlas_coordinates[16].height = 64;

			atlas_coordinates[17].left = 581;			
			atlas_coordinates[17].top = 717;
			atlas_coordinates[17].width = 64;
			atlas_coordinates[17].height = 64;

			atlas_coordinates[18].left = 713;			
			atlas_coordinates[18].top = 717;
			atlas_coordinates[18].width = 64;
			atlas_coordinates[18].height = 64;

			atlas_coordinates[19].left = 845;			
			atlas_coordinates[19].top = 717;
			atlas_coordinates[19].width = 64;
			atlas_coordinates[19].height = 64;

			atlas_coordinates[20].left = 1;			
			atlas_coordinates[20].top = 1;
			atlas_coordinates[20].width = 320;
			atlas_coordinates[20].height = 320;

			atlas_coordinates[21].left = 779;			
			atlas_coordinates[21].top = 717;
			atlas_coordinates[21].width = 64;
			atlas_coordinates[21].height = 64;

			atlas_coordinates[22].left = 647;			
			atlas_coordinates[22].top = 717;
			atlas_coordinates[22].width = 64;
			atlas_coordinates[22].height = 64;

			atlas_coordinates[23].left = 605;			
			atlas_coordinates[23].top = 1;
			atlas_coordinates[23].width = 128;
			atlas_coordinates[23].height = 128;

			atlas_coordinates[24].left = 1;			
			atlas_coordinates[24].top = 757;
			atlas_coordinates[24].width = 512;
			atlas_coordinates[24].height = 106;

			atlas_coordinates[25].left = 1;			
			atlas_coordinates[25].top = 649;
			atlas_coordinates[25].width = 512;
			atlas_coordinates[25].height = 106;

			atlas_coordinates[26].left = 735;			
			atlas_coordinates[26].top = 1;
			atlas_coordinates[26].width = 128;
			atlas_coordinates[26].height = 128;

			atlas_coordinates[27].left = 865;			
			atlas_coordinates[27].top = 1;
			atlas_coordinates[27].width = 128;
			atlas_coordinates[27].height = 128;

			atlas_coordinates[28].left = 843;			
			atlas_coordinates[28].top = 261;
			atlas_coordinates[28].width = 128;
			atlas_coordinates[28].height = 128;

			atlas_coordinates[29].left = 453;			
			atlas_coordinates[29].top = 281;
			atlas_coordinates[29].width = 128;
			atlas_coordinates[29].height = 128;

			atlas_coordinates[30].left = 843;			
			atlas_coordinates[30].top = 391;
			atlas_coordinates[30].width = 128;
			atlas_coordinates[30].height = 128;

			atlas_coordinates[31].left = 713;			
			atlas_coordinates[31].top = 261;
			atlas_coordinates[31].width = 128;
			atlas_coordinates[31].height = 128;

			atlas_coordinates[32].left = 453;			
			atlas_coordinates[32].top = 151;
			atlas_coordinates[32].width = 128;
			atlas_coordinates[32].height = 128;

			atlas_coordinates[33].left = 323;			
			atlas_coordinates[33].top = 259;
			atlas_coordinates[33].width = 128;
			atlas_coordinates[33].height = 128;

			atlas_coordinates[34].left = 583;			
			atlas_coordinates[34].top = 261;
			atlas_coordinates[34].width = 128;
			atlas_coordinates[34].height = 128;

			atlas_coordinates[35].left = 605;			
			atlas_coordinates[35].top = 131;
			atlas_coordinates[35].width = 128;
			atlas_coordinates[35].height = 128;

			atlas_coordinates[36].left = 1;			
			atlas_coordinates[36].top = 323;
			atlas_coordinates[36].width = 128;
			atlas_coordinates[36].height = 128;

			atlas_coordinates[37].left = 865;			
			atlas_coordinates[37].top = 131;
			atlas_coordinates[37].width = 128;
			atlas_coordinates[37].height = 128;

			atlas_coordinates[38].left = 735;			
			atlas_coordinates[38].top = 131;
			atlas_coordinates[38].width = 128;
			atlas_coordinates[38].height = 128;

			atlas_coordinates[39].left = 391;			
			atlas_coordinates[39].top = 541;
			atlas_coordinates[39].width = 72;
			atlas_coordinates[39].height = 72;

			atlas_coordinates[40].left = 131;			
			atlas_coordinates[40].top = 323;
			atlas_coordinates[40].width = 128;
			atlas_coordinates[40].height = 128;

			atlas_coordinates[41].left = 521;			
			atlas_coordinates[41].top = 521;
			atlas_coordinates[41].width = 128;
			atlas_coordinates[41].height = 128;

			atlas_coordinates[42].left = 781;			
			atlas_coordinates[42].top = 521;
			atlas_coordinates[42].width = 128;
			atlas_coordinates[42].height = 128;

			atlas_coordinates[43].left = 991;			
			atlas_coordinates[43].top = 261;
			atlas_coordinates[43].width = 32;
			atlas_coordinates[43].height = 32;

			atlas_coordinates[44].left = 323;			
			atlas_coordinates[44].top = 1;
			atlas_coordinates[44].width = 128;
			atlas_coordinates[44].height = NUM_TEXT_CHARS;

			atlas_coordinates[45].left = 261;			
			atlas_coordinates[45].top = 519;
			atlas_coordinates[45].width = 128;
			atlas_coordinates[45].height = 128;

			atlas_coordinates[46].left = 651;			
			atlas_coordinates[46].top = 521;
			atlas_coordinates[46].width = 128;
			atlas_coordinates[46].height = 128;

			atlas_coordinates[47].left = 131;			
			atlas_coordinates[47].top = 453;
			atlas_coordinates[47].width = 128;
			atlas_coordinates[47].height = 128;

			atlas_coordinates[48].left = 713;			
			atlas_coordinates[48].top = 391;
			atlas_coordinates[48].width = 128;
			atlas_coordinates[48].height = 128;

			atlas_coordinates[49].left = 583;			
			atlas_coordinates[49].top = 391;
			atlas_coordinates[49].width = 128;
			atlas_coordinates[49].height = 128;

			atlas_coordinates[50].left = 261;			
			atlas_coordinates[50].top = 389;
			atlas_coordinates[50].width = 128;
			atlas_coordinates[50].height = 128;

			atlas_coordinates[51].left = 1;			
			atlas_coordinates[51].top = 453;
			atlas_coordinates[51].width = 128;
			atlas_coordinates[51].height = 128;

			atlas_coordinates[52].left = 391;			
			atlas_coordinates[52].top = 411;
			atlas_coordinates[52].width = 128;
			atlas_coordinates[52].height = 128;

			atlas_coordinates[53].left = 973;			
			atlas_coordinates[53].top = 261;
			atlas_coordinates[53].width = 16;
			atlas_coordinates[53].height = 128;
	
			atlas_coordinates[54].left = 491;
			atlas_coordinates[54].top = 1;
			atlas_coordinates[54].width = 36;
			atlas_coordinates[54].height = 148;

			atlas_coordinates[55].left = 995;			
			atlas_coordinates[55].top = 1;
			atlas_coordinates[55].width = 16;
			atlas_coordinates[55].height = 128;

			atlas_coordinates[56].left = 453;			
			atlas_coordinates[56].top = 1;
			atlas_coordinates[56].width = 36;
			atlas_coordinates[56].height = 148;

			atlas_coordinates[57].left = 995;			
			atlas_coordinates[57].top = 131;
			atlas_coordinates[57].width = 16;
			atlas_coordinates[57].height = 128;

			atlas_coordinates[58].left = 567;			
			atlas_coordinates[58].top = 1;
			atlas_coordinates[58].width = 36;
			atlas_coordinates[58].height = 148;

			atlas_coordinates[59].left = 529;			
			atlas_coordinates[59].top = 1;
			atlas_coordinates[59].width = 36;
			atlas_coordinates[59].height = 148;

			atlas_coordinates[60].left = 911;			
			atlas_coordinates[60].top = 521;
			atlas_coordinates[60].width = 100;
			atlas_coordinates[60].height = 100;
		}

		/// <summary>
		/// Fills indexes 0 to 13 of atlas_coordinates_n in the same left, top, width and height
		/// form as InitAtlas, all as 64- or 128-pixel squares; the array needs at least 14
		/// elements.
		/// </summary>
		public void InitAtlasN()
		{
			atlas_coordinates_n[0].left = 397;
			atlas_coordinates_n[0].top = 133;
			atlas_coordinates_n[0].width = 64;
			atlas_coordinates_n[0].height = 64;

			atlas_coordinates_n[1].left = 331;
			atlas_coordinates_n[1].top = 133;
			atlas_coordinates_n[1].width = 64;
			atlas_coordinates_n[1].height = 64;

			atlas_coordinates_n[2].left = 265;
			atlas_coordinates_n[2].top = 131;
			atlas_coordinates_n[2].width = 64;
			atlas_coordinates_n[2].height = 64;

			atlas_coordinates_n[3].left = 199;
			atlas_coordinates_n[3].top = 131;
			atlas_coordinates_n[3].width = 64;
			atlas_coordinates_n[3].height = 64;

			atlas_coordinates_n[4].left = 67;
			atlas_coordinates_n[4].top = 197;
			atlas_coordinates_n[4].width = 64;
			atlas_coordinates_n[4].height = 64;

			atlas_coordinates_n[5].left = 1;
			atlas_coordinates_n[5].top = 197;
			atlas_coordinates_n[5].width = 64;
			atlas_coordinates_n[5].height = 64;

			atlas_coordinates_n[6].left = 261;
			atlas_coordinates_n[6].top = 1;
			atlas_coordinates_n[6].width = 128;
			atlas_coordinates_n[6].height = 128;

			atlas_coordinates_n[7].left = 1;
			atlas_coordinates_n[7].top = 1;
			atlas_coordinates_n[7].width = 128;
			atlas_coordinates_n[7].height = 128;

			atlas_coordinates_n[8].left = 131;
			atlas_coordinates_n[8].top = 1;
			atlas_coordinates_n[8].width = 128;
			atlas_coordinates_n[8].height = 128;

			atlas_coordinates_n[9].left = 391;
			atlas_coordinates_n[9].top = 1;
			atlas_coordinates_n[9].width = 64;
			atlas_coordinates_n[9].height = 64;

			atlas_coordinates_n[10].left = 133;
			atlas_coordinates_n[10].top = 131;
			atlas_coordinates_n[10].width = 64;
			atlas_coordinates_n[10].height = 64;

			atlas_coordinates_n[11].left = 391;
			atlas_coordinates_n[11].top = 67;
			atlas_coordinates_n[11].width = 64;
			atlas_coordinates_n[11].height = 64;

			atlas_coordinates_n[12].left = 1;
			atlas_coordinates_n[12].top = 131;
			atlas_coordinates_n[12].width = 64;
			atlas_coordinates_n[12].height = 64;

			atlas_coordinates_n[13].left = 67;
			atlas_coordinates_n[13].top = 131;
			atlas_coordinates_n[13].width = 64;
			atlas_coordinates_n[13].height = 64;
		}
			
		/// <summary>
		/// Copies the first five entries of game_manager.render_layer_script into the layer
		/// handles, so render_layer_script needs at least five entries. This must run before Draw,
		/// because every draw path passes these fields to StartDrawing and EndDrawing.
		/// </summary>
		public void InitDrawing()
		{
			url_base = game_manager.render_layer_script[0];
			url_add = game_manager.render_layer_script[1];
			url_base2 = game_manager.render_layer_script[2];
			url_rr = game_manager.render_layer_script[3];
			url_top = game_manager.render_layer_script[4];
		}
		
		/// <summary>
		/// Every game_state other than GS_GAMEPLAY takes the MenuDraw path, not only a menu state.
		/// </summary>
		public void Draw()
		{		
			if (game_state != GameState.GS_GAMEPLAY)
			{
				MenuDraw();
			}
			else
			{
				GameplayDraw();
			}
		}
		
		/// <summary>
		/// Opens and closes all five layers in the same order as GameplayDraw, but leaves url_add,
		/// url_base2 and url_rr with nothing drawn between their Start and End calls; only url_top
		/// gets content, from the two UI managers.
		/// </summary>
		public void MenuDraw()
		{
			StartDrawing(url_base);
			SetAtlas(false);
			EndDrawing(url_base);
			
			StartDrawing(url_add);
			EndDrawing(url_add);

			StartDrawing(url_base2);
			EndDrawing(url_base2);

			StartDrawing(url_rr);
			EndDrawing(url_rr);

			StartDrawing(url_top);
			DrawUITop();
			EndDrawing(url_top);
		}
		/// <summary>
		/// Draws two quads, each 1 by 384, mirrored 481 units either side of SCREEN_CENTER at alpha
		/// 0.25.
		/// </summary>
		public void DrawSafeFrame()
		{
			DrawQuadUI(SCREEN_CENTER - Vector2.right * 481, 1, 384, C_white6, 0.25f, 30);
			
			DrawQuadUI(SCREEN_CENTER + Vector2.right * 481, 1, 384, C_white6, 0.25f, 30);
		}
		/// <summary>
		/// Draw order follows layer order: borders and items go into url_base first, then the
		/// additive effects, then the player and enemy bodies, then the optional normal-map pass,
		/// and the on-screen controls and UI last. Within a layer, calls are issued in sequence, so
		/// DrawEnemies runs after DrawPlayer in url_base2.
		/// </summary>
		public void GameplayDraw()
		{
			StartDrawing(url_base);
			
			SetAtlas(false);	
			
			DrawBorders();
			
			DrawItems();
			
			EndDrawing(url_base);
			
			StartDrawing(url_add);
			
			DrawAdditiveParticles();
			
			DrawProjectiles();
			
			DrawPlayer0();
			
			DrawSpawnFlash();
			
			EndDrawing(url_add);	
			
			StartDrawing(url_base2);
			
			DrawPlayer();
	
			DrawEnemies();
			
			EndDrawing(url_base2);
			
			StartDrawing(url_rr);
			
			// The url_rr layer is always opened and closed but is filled only when ipowerful is
			// above zero; at 0 it is ended with nothing drawn.
			if (game_manager.ipowerful > 0)
			{
				SetAtlas(true);
			
				RenderNormalMap();
			}
			
			EndDrawing(url_rr);
			
			StartDrawing(url_top);
			
			// Resets the atlas selection to false, since the url_rr branch above may have left it
			// true; without this, the controls and UI would be drawn under the true setting
			// whenever ipowerful is above zero.
			SetAtlas(false);	
			
			DrawVirtualSticks();

			DrawUITop();
			
			EndDrawing(url_top);
		}

		/// <summary>
		/// With dynamic controls, a stick appears only while it is touched, drawn where the touch
		/// went down and always with its nub. With fixed controls, both sticks stay at their
		/// centers and the nub shows only while that stick is on. An idle fixed stick is faded on
		/// one side only: the left when flip_controls is set, the right when it is not. The button
		/// is faded while player 0's super_meter is below 1.
		/// </summary>
		private void DrawVirtualSticks()
		{
			if (input.dynamic_controls)
			{
				if (input.left_stick_on)
				{
					DrawStick(input.left_stick_down, input.left_stick_aim, true, false);
				}
				
				if (input.right_stick_on)
				{
					DrawStick(input.right_stick_down, input.right_stick_aim, true, false);
				}
			}
			else
			{
				DrawStick(input.left_stick_center, input.left_stick_aim, input.left_stick_on, input.flip_controls && !input.left_stick_on);
			
				DrawStick(input.right_stick_center, input.right_stick_aim, input.right_stick_on, (!input.flip_controls) && !input.right_stick_on);
			}
			
			DrawButton(player_manager.player[0].super_meter < 1);
		}

		/// <summary>
		/// Draws the base quad at stick_pos, then moves the nub out by aim_pos times
		/// draw_stick_size: aim (0.5, -1) with a size of 80 puts the nub 40 units along x and 80
		/// back along y. Vector2 is passed by value, so the caller's vector is left unchanged.
		/// </summary>
		public void DrawStick(Vector2 stick_pos, Vector2 aim_pos, bool draw_nub, bool fade)
		{
			// Base alpha runs from 0.15 at pulse_out 0 to 0.3 at pulse_out 1; a faded stick uses
			// 0.05 to 0.1 instead.
			float alpha = 0.15f + 0.15f * pulse_out;
			
			if (fade) alpha = 0.05f + 0.05f * pulse_out;
			
			DrawQuadUI(stick_pos, draw_stick_size, draw_stick_size, C_ui_fg1, alpha, 49);
			
			if (draw_nub)
			{
				stick_pos.x = stick_pos.x + aim_pos.x * draw_stick_size;
				stick_pos.y = stick_pos.y + aim_pos.y * draw_stick_size;
				DrawQuadUI(stick_pos, draw_nub_size, draw_nub_size, C_ui_fg1, 0.2f + 0.1f * pulse_out, 41);
			}
		}
		/// <summary>
		/// Draws the button at input.button_pos[1] as two concentric quads, 0.7 and 0.6 of
		/// button_size[1], with the inner one at 1.25 times the outer alpha. The color leans from
		/// C_ui_fg1 toward C_red5 as button_flash rises, and fade replaces the alpha but not that
		/// color.
		/// </summary>
		public void DrawButton(bool fade)
		{
			Color C = Color.Lerp(C_ui_fg1, C_red5, button_flash);
			
			// At button_flash 1 and pulse_out 0 this gives 0.9 + 0.2 = 1.1, and 1.375 for the
			// inner quad; at rest, with both at zero, the values are 0.2 and 0.25.
			float alpha = button_flash * 0.9f + 0.2f + 0.15f * pulse_out;
			if (fade) alpha = 0.05f + 0.05f * pulse_out;	
			
			DrawQuadUI(input.button_pos[1], input.button_size[1] * 0.7f, input.button_size[1] * 0.7f, C, alpha, 49);
			DrawQuadUI(input.button_pos[1], input.button_size[1] * 0.6f, input.button_size[1] * 0.6f, C, alpha * 1.25f, 45);	
			
			// button_flash decays on every call, faded or not, losing 3 * FRAMETIME each time and
			// stopping at 0. From 1 it takes 1 / (3 * FRAMETIME) calls to reach 0, which is 20
			// calls if FRAMETIME is 1/60.
			button_flash = Mathf.Max(0, button_flash - FRAMETIME * 3);
		}
		/// <summary>
		/// Draws the second set of textures for projectiles, players and enemies, in that order,
		/// each at its live position and rotation in white. Projectiles follow player_sorter and
		/// are skipped when texture_index2 is -1 or below. Players use texture 6 plus their
		/// texture_index at alpha * scale. Enemies follow sorter and use texture_index3.
		/// </summary>
		public void RenderNormalMap()
		{
			Color C = Color.white;
			int index = 0;
			for (int i = 0; i < projectile_manager.num_player_projectiles; i++)
			{
				index = projectile_manager.player_sorter[i];
				if (projectile_manager.projectile[index].texture_index2 > -1)
				{
					DrawQuadRotated(projectile_manager.projectile[index].position, projectile_manager.projectile[index].scale2, projectile_manager.projectile[index].rotation, C, projectile_manager.projectile[index].texture_index2);
				}
			}
			index = 0;
			for (int i = 0; i < player_manager.num_players; i++)
			{
				if (player_manager.player[i].alive)
				{
					DrawSpriteRotated(player_manager.player[i].position, player_manager.player[i].alpha * player_manager.player[i].scale, player_manager.player[i].rotation, C, 6 + player_manager.player[i].texture_index);
				}
			}
			for (int i = 0; i < enemy_manager.num_enemies; i++)
			{
				index = enemy_manager.sorter[i];
				
				// C is shared across the enemy loop, so only its alpha changes per enemy: a flash
				// of 0.25 gives 0.75, and a flash of 1 makes that enemy fully transparent in this
				// pass.
				C.a = 1 - enemy_manager.enemy[index].flash * 1f;
				DrawQuadRotated(enemy_manager.enemy[index].position, enemy_manager.enemy[index].alpha * enemy_manager.enemy[index].scale, enemy_manager.enemy[index].rotation, C, enemy_manager.enemy[index].texture_index3);
			}
		}
		
		/// <summary>
		/// Draws one or two quads at SCREEN_CENTER, 400 tall, whose width and alpha follow
		/// spawn_flash, then decays spawn_flash by 3 * FRAMETIME per call down to 0. At spawn_flash
		/// 0.5 the yellow quad is 400 + 200 = 600 wide; when ipowerful is above 1, an orange quad
		/// 500 + 400 = 900 wide is drawn first. Because the decay sits inside drawing, spawn_flash
		/// falls only while GameplayDraw runs.
		/// </summary>
		private void DrawSpawnFlash()
		{
			if (spawn_flash > 0)
			{
				if (game_manager.ipowerful > 1)
				{
					DrawQuadUI(SCREEN_CENTER, 500 + spawn_flash * 800, 400, C_orange5, spawn_flash, 27);
				}
	
				DrawQuadUI(SCREEN_CENTER, 400 + spawn_flash * 400, 400, C_yellow5, spawn_flash, 27);
	
				spawn_flash = Mathf.Max(0, spawn_flash - 3f * FRAMETIME);
			}
		}
		
		/// <summary>
		/// Adds glow effects for each living player in the additive layer. While super_firing, an
		/// orange quad 32 wide and a red quad 42 wide turn with the player's pulse, the larger at
		/// half the angle, and their alpha rises with super_timer up to a cap of 1. While inv_timer
		/// is positive, a third quad 23 plus twice rand_blend[2] wide flickers, taking its alpha
		/// and color from rand_blend entries 3 and 4.
		/// </summary>
		private void DrawPlayer0()
		{
			for (int i = 0; i < player_manager.num_players; i++)
			{
				if (player_manager.player[i].alive)
				{
					if (player_manager.player[i].super_firing)
					{
						float j = player_manager.player[i].pulse;
						float k = Mathf.Min(1, player_manager.player[i].super_timer);
						
						DrawQuadUIRotated(player_manager.player[i].position, 32, 32, j, C_orange6, k, 45);
						DrawQuadUIRotated(player_manager.player[i].position, 42, 42, j * 0.5f, C_red6, k, 45);
					}
	
					if (player_manager.player[i].inv_timer > 0)
					{
						float f = 23 + (rand_blend[2] * 2);
						// The shield alpha follows the player's own alpha: it ranges from 0.5 to
						// 0.7 of it for rand_blend[3] between 0 and 1.
						float a = player_manager.player[i].alpha * (0.5f + rand_blend[3] * 0.2f);
					
						Color C = Color.Lerp(C_p1, C_p3, rand_blend[4]);
					
						DrawQuadUIRotated(player_manager.player[i].position, f, f, 0, C, a, 49);
					}
				}
			}
		}
		
		/// <summary>
		/// Runs two passes over the players so every underlay (texture 40) is issued before any
		/// body sprite (47 plus texture_index). The underlay is drawn at (alpha + 0.1) * scale,
		/// slightly larger than the body, and its color swings between color0 and color as
		/// pulse_out moves.
		/// </summary>
		private void DrawPlayer()
		{
			Color C;
			
			for (int i = 0; i < player_manager.num_players; i++)
			{
				if (player_manager.player[i].alive)
				{	
					C = Color.Lerp(player_manager.player[i].color0, player_manager.player[i].color, pulse_out);	
					
					// A hit flash blends the underlay toward C_red6 and thins it: flash 1 gives
					// alpha 0.6, and flash 0.5 gives 0.8.
					if (player_manager.player[i].flash > 0)
					{
						C = Color.Lerp(C, C_red6, player_manager.player[i].flash);
						C.a = 1 - player_manager.player[i].flash * 0.4f;
						DrawSpriteRotated(player_manager.player[i].position, (player_manager.player[i].alpha + 0.1f) * player_manager.player[i].scale, player_manager.player[i].rotation, C, 40);
					}
					else
					{
						DrawSpriteRotated(player_manager.player[i].position, (player_manager.player[i].alpha + 0.1f) * player_manager.player[i].scale, player_manager.player[i].rotation, C, 40);
					}
				}
			}
			
			for (int i = 0; i < player_manager.num_players; i++)
			{
				if (player_manager.player[i].alive)
				{
					C = player_manager.player[i].color3;
					DrawSpriteRotated(player_manager.player[i].position, player_manager.player[i].alpha * player_manager.player[i].scale, player_manager.player[i].rotation, C, 47 + player_manager.player[i].texture_index);
				}
			}
		}
		
		/// <summary>
		/// Draws each enemy in sorter order in two passes: every outline quad is issued first, then
		/// every main sprite from texture_index2. The outline pads the enemy's scale by a fixed
		/// amount taken from atlas_sprite_size_b[21].x. That amount is 0.125 of it for shielded or
		/// invulnerable enemies (texture 39) and 0.05 of it for the rest (texture 17), so the
		/// shield outline stands out 2.5 times further.
		/// </summary>
		private void DrawEnemies()
		{
			Color C;
			
			int index = 0;

			// res is added to the Vector2 scale on both axes before the enemy's alpha multiplies
			// the sum, so the padding shrinks along with a fading enemy.
			Vector2 res = Vector2.one * (atlas_sprite_size_b[21].x * 0.125f);
			Vector2 res2 = Vector2.one * (atlas_sprite_size_b[21].x * 0.05f);
			
			for (int i = 0; i < enemy_manager.num_enemies; i++)
			{
				index = enemy_manager.sorter[i];
				
				if (enemy_manager.enemy[index].shielded || enemy_manager.enemy[index].invulnerable)
				{
					// Invulnerable enemies use their own color3; enemies that are only shielded
					// use the shared C_eE.
					C = !enemy_manager.enemy[index].invulnerable ? C_eE : enemy_manager.enemy[index].color3;
					
					if (enemy_manager.enemy[index].flash > 0)
					{
						// A flash pulls the outline toward C_white6, up to 80 percent of the way
						// at flash 1.
						C = Color.Lerp(C, C_white6, enemy_manager.enemy[index].flash * 0.8f);
					}
					
					DrawQuadRotated(enemy_manager.enemy[index].position, enemy_manager.enemy[index].alpha * (enemy_manager.enemy[index].scale + res), enemy_manager.enemy[index].rotation, C, 39);
				}
				else
				{
					C = enemy_manager.enemy[index].color3;
					
					if (enemy_manager.enemy[index].flash > 0)
					{
						C = Color.Lerp(C, C_white6, enemy_manager.enemy[index].flash * 0.8f);
					}
					
					DrawQuadRotated(enemy_manager.enemy[index].position, enemy_manager.enemy[index].alpha * (enemy_manager.enemy[index].scale + res2), enemy_manager.enemy[index].rotation, C, 17);
				}
				
				// The reflector's extra quad reuses C from the outline branch above, including any
				// flash blend. It gets a fresh alpha of 0.6 to 0.9 and a size of 1.4 to 1.55 times
				// scale for rand_blend values from 0 to 1. Both values come from rand_blend
				// entries picked by index modulo 20, so neighbouring enemies flicker out of step.
				if (enemy_manager.enemy[index].type == EnemyType.REFLECTOR)
				{
					C.a = 0.6f + rand_blend[index % 20] * 0.3f;
					DrawQuadRotated(enemy_manager.enemy[index].position, enemy_manager.enemy[index].alpha * (1.4f + 0.15f * rand_blend[(index + 1) % 20]) * enemy_manager.enemy[index].scale, enemy_manager.enemy[index].rotation, C, 36);
				}
			}
			for (int i = 0; i < enemy_manager.num_enemies; i++)
			{
				index = enemy_manager.sorter[i];
				
				// A flash blends the body from color toward color3, all the way at flash 1.
				if (enemy_manager.enemy[index].flash > 0)
				{
					C = Color.Lerp(enemy_manager.enemy[index].color, enemy_manager.enemy[index].color3, enemy_manager.enemy[index].flash);
				}
				else
				{
					C = enemy_manager.enemy[index].color;
				}
				DrawQuadRotated(enemy_manager.enemy[index].position, enemy_manager.enemy[index].alpha * enemy_manager.enemy[index].scale, enemy_manager.enemy[index].rotation, C, enemy_manager.enemy[index].texture_index2);
			}
		}
		
		/// <summary>
		/// Draws each player projectile in player_sorter order, with its color blended between
		/// color3 and color2 by rand_blend[index % 20]. Unless ipowerful is 2 or more, a tail pass
		/// follows: a second copy at scale2, pulled back by three times movement, turned to
		/// old_rotation and given tail_fade as its alpha. All tails are issued after all bodies.
		/// </summary>
		private void DrawProjectiles()
		{
			int index = 0;
			
			Color C;
			
			for (int i = 0; i < projectile_manager.num_player_projectiles; i++)
			{
				index = projectile_manager.player_sorter[i];
				
				C = Color.Lerp(projectile_manager.projectile[index].color3, projectile_manager.projectile[index].color2, rand_blend[index % 20]);
				
				DrawQuadRotated(projectile_manager.projectile[index].position, projectile_manager.projectile[index].scale, projectile_manager.projectile[index].rotation, C, projectile_manager.projectile[index].texture_index);
			}
			
			if (game_manager.ipowerful < 2)
			{
	
			for (int i = 0; i < projectile_manager.num_player_projectiles; i++)
			{
				index = projectile_manager.player_sorter[i];
				
				C = projectile_manager.projectile[index].color;
				C.a = projectile_manager.projectile[index].tail_fade;
				// For a movement of (4, 0), the tail sits 12 units behind the projectile along x.
				DrawQuadRotated(projectile_manager.projectile[index].position - projectile_manager.projectile[index].movement * 3, projectile_manager.projectile[index].scale2, projectile_manager.projectile[index].old_rotation, C, projectile_manager.projectile[index].texture_index);
			}
			
			}
		}
		
		/// <summary>
		/// Walks every slot up to MAX_PARTICLES rather than a live count, so the cost follows the
		/// pool size; slots that are not alive are skipped.
		/// </summary>
		public void DrawAdditiveParticles()
		{
			for (int i = 0; i < particle_manager.MAX_PARTICLES; i++)
			{
				if (particle_manager.particle[i].alive)
				{
					DrawQuadRotated(particle_manager.particle[i].position, particle_manager.particle[i].scale, particle_manager.particle[i].rotation, particle_manager.particle[i].color, particle_manager.particle[i].tex_index);
				}
			}
		}

		/// <summary>
		/// Two passes over every item slot: the first draws texture_index at scale, the second
		/// texture_index2 at scale2, so all first-pass sprites are issued before any second-pass
		/// one. Both passes blend their color pairs by rand_blend[i % 10] and set alpha to the
		/// item's own alpha, replacing whatever alpha the blended color had.
		/// </summary>
		private void DrawItems()
		{
			Color C;
			
			for (int i = 0; i < ItemManager.MAX_ITEMS; i++)
			{
				if (item_manager.item[i].alive)
				{
					C = Color.Lerp(item_manager.item[i].color, item_manager.item[i].color2, rand_blend[i % 10]);
					C.a = item_manager.item[i].alpha;
					DrawQuadRotated(item_manager.item[i].position, item_manager.item[i].scale, item_manager.item[i].rotation, C, item_manager.item[i].texture_index);
				}
			}
			for (int i = 0; i < ItemManager.MAX_ITEMS; i++)
			{
				if (item_manager.item[i].alive)
				{
					C = Color.Lerp(item_manager.item[i].color3, item_manager.item[i].color4, rand_blend[i % 10]);
					C.a = item_manager.item[i].alpha;
					DrawQuadRotated(item_manager.item[i].position, item_manager.item[i].scale2, item_manager.item[i].rotation, C, item_manager.item[i].texture_index2);
				}
			}
		}
		
		/// <summary>
		/// ui_manager[0] draws before ui_manager[1]; both the menu and gameplay paths call this
		/// inside url_top.
		/// </summary>
		private void DrawUITop()
		{
			ui_manager[0].Draw();
			ui_manager[1].Draw();
		}
		
		private void DrawBorders()
		{
			DrawGrid();
			
			// The frame color moves at most halfway from C_ui_bg2 to C_ui_o1 (at pulse_out 1),
			// while the gradient lines below use the full pulse_out.
			Color C = Color.Lerp(C_ui_bg2, C_ui_o1, pulse_out * 0.5f);
			
			DrawLineUD(C, arena_left - 3, arena_bottom + 6, arena_top - 6, 6);
			DrawLineUD(C, arena_right + 3, arena_bottom + 6, arena_top - 6, 6);
			DrawLineLR(C, arena_left, arena_right, arena_bottom + 3, 6);
			DrawLineLR(C, arena_left, arena_right, arena_top - 3, 6);
			
			C = Color.Lerp(C_ui_o2, C_ui_hi1, pulse_out);
			
			DrawLineUDGradient(C, arena_left - 3, arena_bottom + 30, arena_top - 30, 2);
			DrawLineUDGradient(C, arena_right + 3, arena_bottom + 30, arena_top - 30, 2);
			DrawLineLRGradient(C, arena_left - 35, arena_right + 35, arena_top - 3, 2);
			DrawLineLRGradient(C, arena_left - 35, arena_right + 35, arena_bottom + 3, 2);
		}
		
		/// <summary>
		/// Places vertical grid lines every 50 units, starting 50 past arena_left and stopping
		/// before arena_right: an arena from 0 to 400 gets seven lines, at 50 through 350.
		/// Horizontal lines step the same way from arena_top + 50 for as long as y stays below
		/// arena_bottom. Both loops take the coordinate they do not step from ARENA_CENTER.
		/// </summary>
		private void DrawGrid()
		{
			Color C = C_ui_bg0;
			
			Vector2 pos = ARENA_CENTER;
			
			pos.x = arena_left + 50;
			while (pos.x < arena_right)
			{
				DrawQuadUI(pos, 2, arena_height * 0.5f, C, 1, 27);
				pos.x = pos.x + 50;
			}
	
			pos = ARENA_CENTER;
			pos.y = arena_top + 50;
			while (pos.y < arena_bottom)
			{
				DrawQuadUI(pos, arena_width * 0.5f, 2, C, 1, 29);
				pos.y = pos.y + 50;
			}
		}
		
		/// <summary>
		/// Builds the scale with sx and sy swapped (x from sy, y from sx) and draws texture 26
		/// turned by DEGREES_90. alpha_mod replaces c's alpha rather than scaling it.
		/// </summary>
		public void DrawBoxGradientLeft(Color c, Vector2 v1, float sx, float sy, float alpha_mod)
		{
			Vector2 s = Vector2.right * sy + Vector2.up * sx;
			Vector2 v = v1;
			
			c.a = alpha_mod;
			
			DrawQuadRotated(v, s, DEGREES_90, c, 26);
		}
		
		/// <summary>
		/// Same as DrawBoxGradientLeft but turned by DEGREES_270, half a turn from the left
		/// version, so the texture faces the opposite way.
		/// </summary>
		public void DrawBoxGradientRight(Color c, Vector2 v1, float sx, float sy, float alpha_mod)
		{
			Vector2 s = Vector2.right * sy + Vector2.up * sx;
			Vector2 v = v1;
			
			c.a = alpha_mod;
			
			DrawQuadRotated(v, s, DEGREES_270, c, 26);
		}
		
		/// <summary>
		/// Centers a sprite between x1 and x2 at height y and sizes it by dividing the length and w
		/// by 128: x1 0, x2 256 and w 6 give a center x of 128 and a scale of (2, 0.046875).
		/// Mathf.Abs makes the order of x1 and x2 irrelevant.
		/// </summary>
		private void DrawLineLR(Color c, float x1, float x2, float y, float w)
		{
			Vector2 pos = Vector2.zero;
			pos.x = (x1 + x2) * 0.5f;
			pos.y = y;
			
			Vector2 scale = Vector2.zero;
			scale.x = Mathf.Abs(x1 - x2) / 128f;
			scale.y = w / 128f;
			
			DrawSprite(pos, scale, c, 30);
		}
		/// <summary>
		/// Same geometry as DrawLineLR, drawn with texture 27 instead of 30.
		/// </summary>
		private void DrawLineLRGradient(Color c, float x1, float x2, float y, float w)
		{
			Vector2 pos = Vector2.zero;
			pos.x = (x1 + x2) * 0.5f;
			pos.y = y;
			
			Vector2 scale = Vector2.zero;
			scale.x = Mathf.Abs(x1 - x2) / 128f;
			scale.y = w / 128f;
			
			DrawSprite(pos, scale, c, 27);
		}
		/// <summary>
		/// The vertical form of DrawLineLR: center y is the midpoint of y1 and y2, x is fixed,
		/// scale.y is the length over 128 and scale.x is w over 128.
		/// </summary>
		private void DrawLineUD(Color c, float x, float y1, float y2, float w)
		{
			Vector2 pos = Vector2.zero;
			pos.y = (y1 + y2) * 0.5f;
			pos.x = x;
			
			Vector2 scale = Vector2.zero;
			scale.y = Mathf.Abs(y1 - y2) / 128f;
			scale.x = w / 128f;
			
			DrawSprite(pos, scale, c, 30);
		}
		/// <summary>
		/// Same geometry as DrawLineUD, drawn with texture 29 instead of 30.
		/// </summary>
		private void DrawLineUDGradient(Color c, float x, float y1, float y2, float w)
		{
			Vector2 pos = Vector2.zero;
			pos.y = (y1 + y2) * 0.5f;
			pos.x = x;
			
			Vector2 scale = Vector2.zero;
			scale.y = Mathf.Abs(y1 - y2) / 128f;
			scale.x = w / 128f;
			
			DrawSprite(pos, scale, c, 29);
		}
	}
}
