/*
 * Builds quad geometry for a Unity mesh from a sprite atlas and a bitmap font, writing four
 * vertices, four UVs and four colors per quad into arrays taken from a UnityRenderLayer.
 * InitAtlasUVs turns pixel rectangles into normalized UVs once, and SetAtlas picks which of the
 * two UV sets the sprite draw calls read. Each frame, StartDrawing takes a layer's arrays and
 * resets quadIndex, the Draw methods append quads at quadIndex until numTotalQuads is reached, and
 * EndDrawing hands the final count back. Caller y coordinates grow downward and are negated into
 * mesh y, so larger position.y draws lower.
 */
using UnityEngine;

namespace Ralvelia {
	public partial class RGame {

		/// <summary>
		/// Fills two parallel UV tables, the "_b" set from atlas_coordinates and the "_n" set from
		/// atlas_coordinates_n, then builds the glyph tables. It must run before SetAtlas or any
		/// draw call, since every array those read is allocated only here or in InitTextUVs.
		/// </summary>
		public void InitAtlasUVs(){
			InitAtlas();
			// InitAtlas runs first so that the length read here and the rectangles read in the
			// loop reflect what it leaves in atlas_coordinates.
			int atlas_length = atlas_coordinates.Length;
			atlas_left_top_b = new Vector2[ atlas_length ];
			atlas_right_bottom_b = new Vector2[ atlas_length ];
			atlas_sprite_size_b = new Vector2[ atlas_length ];
			
			for( int i = 0; i < atlas_length; i++ ) {
				// Pixel left and top are divided by the atlas size to get 0..1 UVs. Example: left
				// 256 and top 128 on a 1024x512 atlas gives left_top (0.25, 0.75).
				atlas_left_top_b[ i ].x = (float)atlas_coordinates[ i ].left / (float)atlas_width;
				// The v axis is flipped with 1 - y because pixel rows count down from the top
				// while texture v counts up from the bottom.
				atlas_left_top_b[ i ].y = 1f - (float)atlas_coordinates[ i ].top / (float)atlas_height;
				
				// The far edge is left + width, normalized the same way. In the 1024x512 example,
				// with width 64 and height 32, right_bottom is (320/1024, 1 - 160/512) = (0.3125,
				// 0.6875), so its v is lower than left_top's v.
				atlas_right_bottom_b[ i ].x = (float)( atlas_coordinates[ i ].width + atlas_coordinates[ i ].left ) / (float)atlas_width;
				atlas_right_bottom_b[ i ].y = 1f - (float)( atlas_coordinates[ i ].height + atlas_coordinates[ i ].top ) / (float)atlas_height;
				
				// Half the pixel size is stored because the draw methods treat scale as a
				// half-extent on each side of the center. Scale 1 on a 64x32 sprite gives
				// half-sizes (32, 16), a quad 64 by 32 units across.
				atlas_sprite_size_b[ i ].x = atlas_coordinates[ i ].width * 0.5f;
				atlas_sprite_size_b[ i ].y = atlas_coordinates[ i ].height * 0.5f;
			}
			
			// The second set repeats the same math against atlas_width_n and atlas_height_n, so
			// the two sets can differ in size and sprite count. SetAtlas(true) selects this set.
			InitAtlasN();
			atlas_length = atlas_coordinates_n.Length;
			atlas_left_top_n = new Vector2[ atlas_length ];
			atlas_right_bottom_n = new Vector2[ atlas_length ];
			atlas_sprite_size_n = new Vector2[ atlas_length ];
			
			for( int i = 0; i < atlas_length; i++ ) {
				atlas_left_top_n[ i ].x = (float)atlas_coordinates_n[ i ].left / (float)atlas_width_n;
				atlas_left_top_n[ i ].y = 1f - (float)atlas_coordinates_n[ i ].top / (float)atlas_height_n;
				
				atlas_right_bottom_n[ i ].x = (float)( atlas_coordinates_n[ i ].width + atlas_coordinates_n[ i ].left ) / (float)atlas_width_n;
				atlas_right_bottom_n[ i ].y = 1f - (float)( atlas_coordinates_n[ i ].height + atlas_coordinates_n[ i ].top ) / (float)atlas_height_n;
				
				atlas_sprite_size_n[ i ].x = atlas_coordinates_n[ i ].width * 0.5f;
				atlas_sprite_size_n[ i ].y = atlas_coordinates_n[ i ].height * 0.5f;
			}
			
			// InitCharInfo runs before InitTextUVs because InitTextUVs reads char_infos for every
			// index below NUM_TEXT_CHARS.
			InitCharInfo();
			InitTextUVs();
			
		}
		
		/// <summary>
		/// Swaps only the three array references that every sprite and quad draw call reads, so
		/// switching costs no copying. Quads already written keep the UVs they were built with, and
		/// later quads use the new set.
		/// </summary>
		public void SetAtlas( bool normal ) {
			if( normal ) {
				atlas_left_top = atlas_left_top_n;
				atlas_right_bottom = atlas_right_bottom_n;
				atlas_sprite_size = atlas_sprite_size_n;
			}else{
				atlas_left_top = atlas_left_top_b;
				atlas_right_bottom = atlas_right_bottom_b;
				atlas_sprite_size = atlas_sprite_size_b;
			}
		}
		
		/// <summary>
		/// Builds per-character tables indexed by char code: UV corners, size, offset and advance.
		/// Sizes and offsets are divided by char_base, so a string drawn at scale s is about s
		/// units per char_base pixels of glyph.
		/// </summary>
		public void InitTextUVs() {
			text_left_top = new Vector2[ NUM_TEXT_CHARS ];
			text_right_bottom = new Vector2[ NUM_TEXT_CHARS ];
			text_width_height = new Vector2[ NUM_TEXT_CHARS ];
			text_offset = new Vector2[ NUM_TEXT_CHARS ];
			text_advance = new float[ NUM_TEXT_CHARS ];
			
			// Glyph x and y in char_infos are relative to the rectangle at atlas_coordinates entry
			// 20. That origin comes from the "_b" table and is divided by atlas_width and
			// atlas_height, so text UVs always follow that set and not the one SetAtlas picks.
			int char_offset_left = atlas_coordinates[ 20 ].left;
			int char_offset_top = atlas_coordinates[ 20 ].top;
			
			char cur_char = ' ';
			
			for( int i = 0; i < NUM_TEXT_CHARS; i++ ){
				// Same normalization and v flip as the sprite UVs, with the entry-20 origin added.
				// A glyph at (10, 4) in a block whose origin is (512, 0) on a 1024-wide atlas
				// starts at u = 522/1024.
				text_left_top[ i ].x = (float)( char_offset_left + char_infos[i].x ) / (float)atlas_width;
				text_left_top[ i ].y= 1f - (float)( char_offset_top + char_infos[i].y ) / (float)atlas_height;
				
				text_right_bottom[ i ].x= (float)( char_offset_left + char_infos[i].x + char_infos[i].width ) / (float)atlas_width;
				text_right_bottom[ i ].y = 1f - (float)( char_offset_top + char_infos[i].y + char_infos[i].height ) / (float)atlas_height;
				
				// Width and height relative to char_base. A 16-pixel-wide glyph with char_base 32
				// gives 0.5, which the draw code doubles to a full quad width of 1 unit at scale
				// 1.
				text_width_height[ i ].x = (float)char_infos[i].width / (float)char_base;
				text_width_height[ i ].y = (float)char_infos[i].height / (float)char_base;
				
				
				text_offset[ i ].x = (float)char_infos[i].xoffset / (float)char_base;
				text_offset[ i ].y = (float)char_infos[i].yoffset / (float)char_base;
				
				text_advance[ i ] = (float)char_infos[i].xadvance / (float)char_base;
				
				
				
				// The loop index doubles as the character code, so entry i holds the metrics for
				// (char)i.
				cur_char = (char)i;
				
				// Positive y offsets push a glyph down on screen, because the draw code adds the
				// offset before negating y. Here g, j, p, q and y move down by 0.225 of char_base
				// and '-' moves up by 0.325.
				if(cur_char == 'g' || cur_char == 'j' || cur_char == 'p' || cur_char == 'q' || cur_char == 'y' ){
					text_offset[ i ].y += 0.225f;
				}else if( cur_char == '-' ) {
					text_offset[ i ].y -= 0.325f;
				}else if( cur_char == '[' || cur_char == ']' || cur_char == '(' || cur_char == ')' ){
					text_offset[ i ].y += 0.0f;
				}
				
				// The extra 0.08 widens the gap after 'j' only. It is in char_base units, so at
				// scale 1 it adds 0.16 units of pen movement after the draw code doubles it.
				if( cur_char == 'j' ){
					text_advance[ i ] += 0.08f;
				}
				
			}
		}
		
		
		
		/// <summary>
		/// Dims every quad written since StartDrawing and pushes it back in z. With fade 0.5, rgb
		/// values halve and z grows by 75; fade 1 leaves everything unchanged. Alpha is not
		/// touched, and quads drawn after this call are not affected.
		/// </summary>
		public void FadeQuads( float fade ) {
			// quadIndex*4 is the vertex count so far, and start_index keeps that value after the
			// call returns.
			start_index = quadIndex*4;
			for( int i = 0; i < start_index; i++ ) {
				colors[ i ].r *= fade;
				colors[ i ].g *= fade;
				colors[ i ].b *= fade;
				vertices[ i ].z += 150f*( 1f - fade );
			}
		}
		
		/// <summary>
		/// Must be called before any draw method in a frame. It resets quadIndex to 0 and points
		/// vertices, UVs and colors at the layer's arrays, so every later draw writes into this
		/// layer until the next StartDrawing.
		/// </summary>
		public void StartDrawing( UnityRenderLayer url ){
			numTotalQuads = url.MXnumQuads;
			quadIndex = 0;
			
			vertices = url.MXvertices;
			UVs = url.MXUVs;
			colors = url.MXcolors;
		}
		
		/// <summary>
		/// Passes the number of quads written since StartDrawing, so the layer receives the count
		/// of quads actually filled, not its capacity.
		/// </summary>
		public void EndDrawing( UnityRenderLayer url ){
			url.EndDrawing( quadIndex );
		}
		
		
		/// <summary>
		/// Draws s from a left pen position, one quad per non-space character. Spaces and
		/// characters past the quad limit still move the pen, so later glyphs stay in place.
		/// </summary>
		public void DrawStringAlignLeft( string s, Vector2 position, float scale, Color c ) {
			
			int index = 0;
			//SCALE TEXT
			position.y -= STRING_OFFSET * scale;
			
			for( int i = 0; i < s.Length; i++ ){
				// The byte cast keeps only the low eight bits of the char code before it is used
				// as the table index.
				index = (byte)s[i];
				// A full buffer silently drops the glyph, and the pen still advances.
				if( s[i] != ' ' && quadIndex < numTotalQuads ){
					int vert_start = quadIndex * 4;
					// The left edge is pen x plus the scaled x offset, and the right edge adds
					// twice the scaled half-width. At scale 2, width_height.x 0.5 and offset 0, a
					// pen at 10 gives edges 10 and 12.
					vertices[ vert_start ].x = position.x + text_offset[ index ].x * scale;
					vertices[ vert_start + 1].x = position.x + text_offset[ index ].x * scale;
					vertices[ vert_start + 2].x = position.x + text_offset[ index ].x * scale + text_width_height[ index ].x * scale * 2f;
					vertices[ vert_start + 3].x = position.x + text_offset[ index ].x * scale + text_width_height[ index ].x * scale * 2f;
					
					// The vertical center is -(position.y + offset*scale), and the glyph reaches
					// width_height.y*scale above and below it. Vertices 0 and 3 are the bottom
					// corners and 1 and 2 are the top.
					vertices[ vert_start ].y = - (position.y + text_offset[ index ].y * scale ) - text_width_height[ index ].y * scale;
					vertices[ vert_start + 1].y = -(position.y + text_offset[ index ].y * scale ) + text_width_height[ index ].y * scale;
					vertices[ vert_start + 2].y = -(position.y + text_offset[ index ].y * scale ) + text_width_height[ index ].y * scale;
					vertices[ vert_start + 3].y = -(position.y + text_offset[ index ].y * scale ) - text_width_height[ index ].y * scale;
					
					vertices[ vert_start ].z = vertices[ vert_start + 1].z = vertices[ vert_start + 2].z = vertices[vert_start+3].z = z_offset;
					
					colors[ vert_start ] = colors[ vert_start + 1 ] = colors[ vert_start + 2 ] = colors[ vert_start + 3 ] = c;
					// UV corners follow the vertex order, with left u on vertices 0 and 1 and
					// right u on 2 and 3.
					UVs[ vert_start ].x = text_left_top[ index ].x;
					UVs[ vert_start+1].x = text_left_top[ index ].x;
					UVs[ vert_start+2].x = text_right_bottom[ index ].x;
					UVs[ vert_start+3].x = text_right_bottom[ index ].x;
					
					// Top vertices (1, 2) take left_top v, which is the higher v after the flip,
					// and bottom vertices (0, 3) take right_bottom v, so the glyph appears
					// upright.
					UVs[ vert_start+2].y = text_left_top[ index ].y;
					UVs[ vert_start+3].y = text_right_bottom[ index ].y;
					UVs[ vert_start ].y = text_right_bottom[ index ].y;
					UVs[ vert_start+1].y = text_left_top[ index ].y;
					
					quadIndex++;
				}
				
				// The pen moves by twice the scaled advance, the same doubling used for quad
				// width.
				position.x += text_advance[ index ] * scale * 2f;
			}
		}
		
		/// <summary>
		/// Draws s so that its total advance ends at position.x. It measures first and then lays
		/// out exactly as the left-aligned version does.
		/// </summary>
		public void DrawStringAlignRight( string s, Vector2 position, float scale, Color c ) {
			int index = 0;
			
			//SCALE TEXT
			position.y -= STRING_OFFSET * scale;
			
			// The pen moves left by the full advance width of the whole string, so the second pass
			// lands on the original x. Three characters with advance 0.5 at scale 1 move the pen
			// left by 3.
			for( int i = 0; i < s.Length; i++ ){
				index = s[i];
				
				position.x -= text_advance[ index ] * scale * 2f;
			}

			// The layout pass uses the char value directly as the table index, without the byte
			// cast used in the left-aligned version.
			for( int i = 0; i < s.Length; i++ ){
				index = s[i];
				if( s[i] != ' ' && quadIndex < numTotalQuads){
					int vert_start = quadIndex * 4;
					vertices[ vert_start ].x = position.x + text_offset[ index ].x * scale;
					vertices[ vert_start + 1].x = position.x + text_offset[ index ].x * scale;
					vertices[ vert_start + 2].x = position.x + text_offset[ index ].x * scale + text_width_height[ index ].x * scale * 2f;
					vertices[ vert_start + 3].x = position.x + text_offset[ index ].x * scale + text_width_height[ index ].x * scale * 2f;
					
					vertices[ vert_start ].y = - (position.y + text_offset[ index ].y * scale ) - text_width_height[ index ].y * scale;
					vertices[ vert_start + 1].y = -(position.y + text_offset[ index ].y * scale ) + text_width_height[ index ].y * scale;
					vertices[ vert_start + 2].y = -(position.y + text_offset[ index ].y * scale ) + text_width_height[ index ].y * scale;
					vertices[ vert_start + 3].y = -(position.y + text_offset[ index ].y * scale ) - text_width_height[ index ].y * scale;
					
					vertices[ vert_start ].z = vertices[ vert_start + 1].z = vertices[ vert_start + 2].z = vertices[vert_start+3].z = z_offset;
					
					colors[ vert_start ] = colors[ vert_start + 1 ] = colors[ vert_start + 2 ] = colors[ vert_start + 3 ] = c;
					
					UVs[ vert_start ].x = text_left_top[ index ].x;
					UVs[ vert_start+1].x = text_left_top[ index ].x;
					UVs[ vert_start+2].x = text_right_bottom[ index ].x;
					UVs[ vert_start+3].x = text_right_bottom[ index ].x;
					
					UVs[ vert_start+2].y = text_left_top[ index ].y;
					UVs[ vert_start+3].y = text_right_bottom[ index ].y;
					UVs[ vert_start ].y = text_right_bottom[ index ].y;
					UVs[ vert_start+1].y = text_left_top[ index ].y;
					
					quadIndex++;
				}
				position.x += text_advance[ index ]* scale * 2f;
			}
		}
		
		
		/// <summary>
		/// Centers s on position.x by pulling the pen left by half the total advance before laying
		/// out.
		/// </summary>
		public void DrawStringAlignCenter( string s, Vector2 position, float scale, Color c ) {
			int index = 0;
			
			//SCALE TEXT
			position.y -= STRING_OFFSET * scale;
			
			// No factor of 2 here, so the pen moves left by half of the width the layout pass
			// adds. Three characters with advance 0.5 at scale 1 start at x - 1.5 and end at x +
			// 1.5.
			for( int i = 0; i < s.Length; i++ ){
				index = s[i];
				position.x -= text_advance[ index ] * scale;
			}

			for( int i = 0; i < s.Length; i++ ){
				index = s[i];
				if( s[i] != ' ' && quadIndex < numTotalQuads){
					int vert_start = quadIndex * 4;
					vertices[ vert_start ].x = position.x + text_offset[ index ].x * scale;
					vertices[ vert_start + 1].x = position.x + text_offset[ index ].x * scale;
					vertices[ vert_start + 2].x = position.x + text_offset[ index ].x * scale + text_width_height[ index ].x * scale * 2f;
					vertices[ vert_start + 3].x = position.x + text_offset[ index ].x * scale + text_width_height[ index ].x * scale * 2f;
					
					vertices[ vert_start ].y = - (position.y + text_offset[ index ].y * scale ) - text_width_height[ index ].y * scale;
					vertices[ vert_start + 1].y = -(position.y + text_offset[ index ].y * scale ) + text_width_height[ index ].y * scale;
					vertices[ vert_start + 2].y = -(position.y + text_offset[ index ].y * scale ) + text_width_height[ index ].y * scale;
					vertices[ vert_start + 3].y = -(position.y + text_offset[ index ].y * scale ) - text_width_height[ index ].y * scale;
					
					vertices[ vert_start ].z = vertices[ vert_start + 1].z = vertices[ vert_start + 2].z = vertices[vert_start+3].z = z_offset;
					
					colors[ vert_start ] = colors[ vert_start + 1 ] = colors[ vert_start + 2 ] = colors[ vert_start + 3 ] = c;
					
					UVs[ vert_start ].x = text_left_top[ index ].x;
					UVs[ vert_start+1].x = text_left_top[ index ].x;
					UVs[ vert_start+2].x = text_right_bottom[ index ].x;
					UVs[ vert_start+3].x = text_right_bottom[ index ].x;
					
					UVs[ vert_start+2].y = text_left_top[ index ].y;
					UVs[ vert_start+3].y = text_right_bottom[ index ].y;
					UVs[ vert_start ].y = text_right_bottom[ index ].y;
					UVs[ vert_start+1].y = text_left_top[ index ].y;
					
					quadIndex++;
				}
				position.x += text_advance[ index ]* scale * 2f;
			}
		}
		
		/// <summary>
		/// Draws an atlas sprite centered on position and rotated by rotation radians. scale is a
		/// multiplier on the sprite's native half-size, so (1, 1) draws it at its pixel size.
		/// </summary>
		public void DrawSpriteRotated( Vector2 position, Vector2 scale, float rotation, Color c, int tex_index){
			// The scale parameter is a copy, so multiplying it in place changes nothing for the
			// caller.
			scale.x *= atlas_sprite_size[ tex_index ].x;
			scale.y *= atlas_sprite_size[ tex_index ].y;
			
			
			// As with every draw method, a full buffer drops the sprite without error.
			if( quadIndex < numTotalQuads ) {
				
				float sin_rot = Mathf.Sin( rotation );
				float cos_rot = Mathf.Cos( rotation );
				int vert_start = quadIndex * 4;
				
				// Each corner is the center plus the rotated half-extent vector. Rotation 0 gives
				// sin 0 and cos 1, so this reduces to the axis-aligned box of DrawSprite.
				vertices[ vert_start ].x = position.x - cos_rot * scale.x - sin_rot * scale.y;
				vertices[ vert_start + 1].x = position.x - cos_rot * scale.x + sin_rot * scale.y;
				vertices[ vert_start + 2].x = position.x + cos_rot * scale.x + sin_rot * scale.y;
				vertices[ vert_start + 3].x = position.x + cos_rot * scale.x - sin_rot * scale.y;
				vertices[ vert_start ].y = - position.y - cos_rot * scale.y + sin_rot * scale.x;
				vertices[ vert_start + 1].y = -position.y + cos_rot * scale.y + sin_rot * scale.x;
				vertices[ vert_start + 2].y = -position.y + cos_rot * scale.y - sin_rot * scale.x;
				vertices[ vert_start + 3].y = -position.y - cos_rot * scale.y - sin_rot * scale.x;
				
				// All four vertices share z_offset, so ordering between quads comes from that
				// field or from draw order.
				vertices[ vert_start ].z = vertices[ vert_start + 1].z = vertices[ vert_start + 2].z = vertices[vert_start+3].z = z_offset;
				
				colors[ vert_start ] = colors[ vert_start + 1 ] = colors[ vert_start + 2 ] = colors[ vert_start + 3 ] = c;
				
				// UV corners follow the same vertex order as the text quads, so a rotated sprite
				// keeps its texture orientation relative to its own edges.
				UVs[ vert_start ].x = atlas_left_top[ tex_index ].x;
				UVs[ vert_start+1].x = atlas_left_top[ tex_index ].x;
				UVs[ vert_start+2].x = atlas_right_bottom[ tex_index ].x;
				UVs[ vert_start+3].x = atlas_right_bottom[ tex_index ].x;
				
				UVs[ vert_start+2].y = atlas_left_top[ tex_index ].y;
				UVs[ vert_start+3].y = atlas_right_bottom[ tex_index ].y;
				UVs[ vert_start ].y = atlas_right_bottom[ tex_index ].y;
				UVs[ vert_start+1].y = atlas_left_top[ tex_index ].y;
				
				quadIndex++;
			}
		}
		
		/// <summary>
		/// Like DrawSpriteRotated, but position is pinned to vertex 0 and the quad grows from that
		/// corner by full widths, the doubled half-sizes, rather than spreading around a center.
		/// </summary>
		public void DrawSpriteCornerRotated( Vector2 position, Vector2 scale, float rotation, Color c, int tex_index){
			
			scale.x *= atlas_sprite_size[ tex_index ].x;
			scale.y *= atlas_sprite_size[ tex_index ].y;
			if( quadIndex < numTotalQuads ) {
				
				
				float sin_rot = Mathf.Sin( rotation );
				float cos_rot = Mathf.Cos( rotation );
				int vert_start = quadIndex * 4;
				
				// Vertex 0 stays on position at any angle, and the other corners are built from
				// two rotated edge vectors. Vertex 2 is their sum.
				vertices[ vert_start ].x = position.x;
				vertices[ vert_start + 1].x = position.x + sin_rot * scale.y * 2f;
				vertices[ vert_start + 2].x = position.x + cos_rot * scale.x * 2f + sin_rot * scale.y * 2f ;
				vertices[ vert_start + 3].x = position.x + cos_rot * scale.x * 2f;
				vertices[ vert_start ].y = - position.y ;
				vertices[ vert_start + 1].y = -position.y + cos_rot * scale.y * 2f;
				vertices[ vert_start + 2].y = -position.y + cos_rot * scale.y * 2f - sin_rot * scale.x * 2f;
				vertices[ vert_start + 3].y = -position.y - sin_rot * scale.x * 2f;
								
				vertices[ vert_start ].z = vertices[ vert_start + 1].z = vertices[ vert_start + 2].z = vertices[vert_start+3].z = z_offset;
				
				colors[ vert_start ] = colors[ vert_start + 1 ] = colors[ vert_start + 2 ] = colors[ vert_start + 3 ] = c;
				
				UVs[ vert_start ].x = atlas_left_top[ tex_index ].x;
				UVs[ vert_start+1].x = atlas_left_top[ tex_index ].x;
				UVs[ vert_start+2].x = atlas_right_bottom[ tex_index ].x;
				UVs[ vert_start+3].x = atlas_right_bottom[ tex_index ].x;
				
				UVs[ vert_start+2].y = atlas_left_top[ tex_index ].y;
				UVs[ vert_start+3].y = atlas_right_bottom[ tex_index ].y;
				UVs[ vert_start ].y = atlas_right_bottom[ tex_index ].y;
				UVs[ vert_start+1].y = atlas_left_top[ tex_index ].y;
				
				quadIndex++;
			}
		}
		
		/// <summary>
		/// Axis-aligned sprite centered on position, with scale as a multiplier on the sprite's
		/// half-size from the current atlas set.
		/// </summary>
		public void DrawSprite( Vector2 position, Vector2 scale, Color c, int tex_index){
			scale.x *= atlas_sprite_size[ tex_index ].x;
			scale.y *= atlas_sprite_size[ tex_index ].y;
			if( quadIndex < numTotalQuads ) {
				int vert_start = quadIndex * 4;
				
				vertices[ vert_start ].x = position.x - scale.x;
				vertices[ vert_start + 1].x = position.x - scale.x;
				vertices[ vert_start + 2].x = position.x + scale.x;
				vertices[ vert_start + 3].x = position.x + scale.x;
				vertices[ vert_start ].y = - position.y - scale.y;
				vertices[ vert_start + 1].y = -position.y + scale.y;
				vertices[ vert_start + 2].y = -position.y + scale.y;
				vertices[ vert_start + 3].y = -position.y - scale.y;
				
				vertices[ vert_start ].z = vertices[ vert_start + 1].z = vertices[ vert_start + 2].z = vertices[vert_start+3].z = z_offset;
	
				colors[ vert_start ] = colors[ vert_start + 1 ] = colors[ vert_start + 2 ] = colors[ vert_start + 3 ] = c;
				
				UVs[ vert_start ].x = atlas_left_top[ tex_index ].x;
				UVs[ vert_start+1].x = atlas_left_top[ tex_index ].x;
				UVs[ vert_start+2].x = atlas_right_bottom[ tex_index ].x;
				UVs[ vert_start+3].x = atlas_right_bottom[ tex_index ].x;
				
				UVs[ vert_start+2].y = atlas_left_top[ tex_index ].y;
				UVs[ vert_start+3].y = atlas_right_bottom[ tex_index ].y;
				UVs[ vert_start ].y = atlas_right_bottom[ tex_index ].y;
				UVs[ vert_start+1].y = atlas_left_top[ tex_index ].y;
				
				quadIndex++;
			}
		}
		
		/// <summary>
		/// Axis-aligned sprite with separate width and height multipliers and an explicit alpha. It
		/// shares the center and half-size math with DrawSprite.
		/// </summary>
		public void DrawSpriteUI( Vector2 position, float w, float h, Color c, float a, int tex_index){

			w *= atlas_sprite_size[ tex_index ].x;
			h *= atlas_sprite_size[ tex_index ].y;
			
			
			
			// The alpha argument replaces c.a whatever the caller passed in c. c is a copy, so the
			// caller's color is unchanged.
			c.a = a;
			if( quadIndex < numTotalQuads ) {
				int vert_start = quadIndex * 4;
				
				vertices[ vert_start ].x = position.x - w;
				vertices[ vert_start + 1].x = position.x - w;
				vertices[ vert_start + 2].x = position.x + w;
				vertices[ vert_start + 3].x = position.x + w;
				vertices[ vert_start ].y = - position.y - h;
				vertices[ vert_start + 1].y = -position.y + h;
				vertices[ vert_start + 2].y = -position.y + h;
				vertices[ vert_start + 3].y = -position.y - h;
				
				vertices[ vert_start ].z = vertices[ vert_start + 1].z = vertices[ vert_start + 2].z = vertices[vert_start+3].z = z_offset;
				
				colors[ vert_start ] = colors[ vert_start + 1 ] = colors[ vert_start + 2 ] = colors[ vert_start + 3 ] = c;
				
				UVs[ vert_start ].x = atlas_left_top[ tex_index ].x;
				UVs[ vert_start+1].x = atlas_left_top[ tex_index ].x;
				UVs[ vert_start+2].x = atlas_right_bottom[ tex_index ].x;
				UVs[ vert_start+3].x = atlas_right_bottom[ tex_index ].x;
				
				UVs[ vert_start+2].y = atlas_left_top[ tex_index ].y;
				UVs[ vert_start+3].y = atlas_right_bottom[ tex_index ].y;
				UVs[ vert_start ].y = atlas_right_bottom[ tex_index ].y;
				UVs[ vert_start+1].y = atlas_left_top[ tex_index ].y;
				
				quadIndex++;
			}
		}
		
		/// <summary>
		/// Rotated version of DrawSpriteUI, with the same alpha override and the same corner math
		/// as DrawSpriteRotated using w and h as half-extents.
		/// </summary>
		public void DrawSpriteUIRotated( Vector2 position, float w, float h, float rotation, Color c, float a, int tex_index){
			w *= atlas_sprite_size[ tex_index ].x;
			h *= atlas_sprite_size[ tex_index ].y;
			
			
			c.a = a;
			if( quadIndex < numTotalQuads ) {
				
				float sin_rot = Mathf.Sin( rotation );
				float cos_rot = Mathf.Cos( rotation );
				int vert_start = quadIndex * 4;
				
				
				vertices[ vert_start ].x = position.x - cos_rot * w - sin_rot * h;
				vertices[ vert_start + 1].x = position.x - cos_rot * w + sin_rot * h;
				vertices[ vert_start + 2].x = position.x + cos_rot * w + sin_rot * h;
				vertices[ vert_start + 3].x = position.x + cos_rot * w - sin_rot * h;
				vertices[ vert_start ].y = - position.y - cos_rot * h + sin_rot * w;
				vertices[ vert_start + 1].y = -position.y + cos_rot * h + sin_rot * w;
				vertices[ vert_start + 2].y = -position.y + cos_rot * h - sin_rot * w;
				vertices[ vert_start + 3].y = -position.y - cos_rot * h - sin_rot * w;
				
				vertices[ vert_start ].z = vertices[ vert_start + 1].z = vertices[ vert_start + 2].z = vertices[vert_start+3].z = z_offset;
				
				colors[ vert_start ] = colors[ vert_start + 1 ] = colors[ vert_start + 2 ] = colors[ vert_start + 3 ] = c;
				
				UVs[ vert_start ].x = atlas_left_top[ tex_index ].x;
				UVs[ vert_start+1].x = atlas_left_top[ tex_index ].x;
				UVs[ vert_start+2].x = atlas_right_bottom[ tex_index ].x;
				UVs[ vert_start+3].x = atlas_right_bottom[ tex_index ].x;
				
				UVs[ vert_start+2].y = atlas_left_top[ tex_index ].y;
				UVs[ vert_start+3].y = atlas_right_bottom[ tex_index ].y;
				UVs[ vert_start ].y = atlas_right_bottom[ tex_index ].y;
				UVs[ vert_start+1].y = atlas_left_top[ tex_index ].y;
				
				quadIndex++;
			}
		}
		
		/// <summary>
		/// Rotated quad whose scale is used directly as the half-extent in world units and is not
		/// multiplied by the sprite's pixel size. tex_index only selects the UV rectangle.
		/// </summary>
		public void DrawQuadRotated( Vector2 position, Vector2 scale, float rotation, Color c, int tex_index){
			if( quadIndex < numTotalQuads ) {
				float sin_rot = Mathf.Sin( rotation );
				float cos_rot = Mathf.Cos( rotation );
				int vert_start = quadIndex * 4;
				
				vertices[ vert_start ].x = position.x - cos_rot * scale.x - sin_rot * scale.y;
				vertices[ vert_start + 1].x = position.x - cos_rot * scale.x + sin_rot * scale.y;
				vertices[ vert_start + 2].x = position.x + cos_rot * scale.x + sin_rot * scale.y;
				vertices[ vert_start + 3].x = position.x + cos_rot * scale.x - sin_rot * scale.y;
				vertices[ vert_start ].y = - position.y - cos_rot * scale.y + sin_rot * scale.x;
				vertices[ vert_start + 1].y = -position.y + cos_rot * scale.y + sin_rot * scale.x;
				vertices[ vert_start + 2].y = -position.y + cos_rot * scale.y - sin_rot * scale.x;
				vertices[ vert_start + 3].y = -position.y - cos_rot * scale.y - sin_rot * scale.x;
				
				vertices[ vert_start ].z = vertices[ vert_start + 1].z = vertices[ vert_start + 2].z = vertices[vert_start+3].z = z_offset;
				
				colors[ vert_start ] = colors[ vert_start + 1 ] = colors[ vert_start + 2 ] = colors[ vert_start + 3 ] = c;
				
				UVs[ vert_start ].x = atlas_left_top[ tex_index ].x;
				UVs[ vert_start+1].x = atlas_left_top[ tex_index ].x;
				UVs[ vert_start+2].x = atlas_right_bottom[ tex_index ].x;
				UVs[ vert_start+3].x = atlas_right_bottom[ tex_index ].x;
				
				UVs[ vert_start+2].y = atlas_left_top[ tex_index ].y;
				UVs[ vert_start+3].y = atlas_right_bottom[ tex_index ].y;
				UVs[ vert_start ].y = atlas_right_bottom[ tex_index ].y;
				UVs[ vert_start+1].y = atlas_left_top[ tex_index ].y;
				
				quadIndex++;
			}
		}
		
		/// <summary>
		/// Same geometry as DrawQuadRotated, but one edge of the quad is made fully transparent.
		/// </summary>
		public void DrawQuadRotatedFadedLR( Vector2 position, Vector2 scale, float rotation, Color c, int tex_index, bool fade_left){
			if( quadIndex < numTotalQuads ) {
				float sin_rot = Mathf.Sin( rotation );
				float cos_rot = Mathf.Cos( rotation );
				int vert_start = quadIndex * 4;
				
				vertices[ vert_start ].x = position.x - cos_rot * scale.x - sin_rot * scale.y;
				vertices[ vert_start + 1].x = position.x - cos_rot * scale.x + sin_rot * scale.y;
				vertices[ vert_start + 2].x = position.x + cos_rot * scale.x + sin_rot * scale.y;
				vertices[ vert_start + 3].x = position.x + cos_rot * scale.x - sin_rot * scale.y;
				vertices[ vert_start ].y = - position.y - cos_rot * scale.y + sin_rot * scale.x;
				vertices[ vert_start + 1].y = -position.y + cos_rot * scale.y + sin_rot * scale.x;
				vertices[ vert_start + 2].y = -position.y + cos_rot * scale.y - sin_rot * scale.x;
				vertices[ vert_start + 3].y = -position.y - cos_rot * scale.y - sin_rot * scale.x;
				
				vertices[ vert_start ].z = vertices[ vert_start + 1].z = vertices[ vert_start + 2].z = vertices[vert_start+3].z = z_offset;
				
				colors[ vert_start ] = colors[ vert_start + 1 ] = colors[ vert_start + 2 ] = colors[ vert_start + 3 ] = c;
				
				// fade_left clears alpha on vertices 0 and 1, the quad's left edge before
				// rotation, and otherwise on vertices 2 and 3. Interpolation then fades the quad
				// across its width.
				if( fade_left ){
					colors[ vert_start ].a = 0f;
					colors[ vert_start + 1 ].a = 0f;
				}else{
					colors[ vert_start + 2 ].a = 0f;
					colors[ vert_start + 3 ].a = 0f;
				}
				
				UVs[ vert_start ].x = atlas_left_top[ tex_index ].x;
				UVs[ vert_start+1].x = atlas_left_top[ tex_index ].x;
				UVs[ vert_start+2].x = atlas_right_bottom[ tex_index ].x;
				UVs[ vert_start+3].x = atlas_right_bottom[ tex_index ].x;
				
				UVs[ vert_start+2].y = atlas_left_top[ tex_index ].y;
				UVs[ vert_start+3].y = atlas_right_bottom[ tex_index ].y;
				UVs[ vert_start ].y = atlas_right_bottom[ tex_index ].y;
				UVs[ vert_start+1].y = atlas_left_top[ tex_index ].y;
				
				quadIndex++;
			}
		}
		
		/// <summary>
		/// Same geometry as DrawQuadRotated, with depth added to z_offset so that a single quad can
		/// sit in front of or behind others.
		/// </summary>
		public void DrawQuadRotatedDepth( Vector2 position, float depth, Vector2 scale, float rotation, Color c, int tex_index){
			if( quadIndex < numTotalQuads ) {
				float sin_rot = Mathf.Sin( rotation );
				float cos_rot = Mathf.Cos( rotation );
				int vert_start = quadIndex * 4;
				
				vertices[ vert_start ].x = position.x - cos_rot * scale.x - sin_rot * scale.y;
				vertices[ vert_start + 1].x = position.x - cos_rot * scale.x + sin_rot * scale.y;
				vertices[ vert_start + 2].x = position.x + cos_rot * scale.x + sin_rot * scale.y;
				vertices[ vert_start + 3].x = position.x + cos_rot * scale.x - sin_rot * scale.y;
				vertices[ vert_start ].y = - position.y - cos_rot * scale.y + sin_rot * scale.x;
				vertices[ vert_start + 1].y = -position.y + cos_rot * scale.y + sin_rot * scale.x;
				vertices[ vert_start + 2].y = -position.y + cos_rot * scale.y - sin_rot * scale.x;
				vertices[ vert_start + 3].y = -position.y - cos_rot * scale.y - sin_rot * scale.x;
				
				// Only z differs from DrawQuadRotated. A depth of 0 gives the same result.
				vertices[ vert_start ].z = vertices[ vert_start + 1].z = vertices[ vert_start + 2].z = vertices[vert_start+3].z = depth+ z_offset;
				
				colors[ vert_start ] = colors[ vert_start + 1 ] = colors[ vert_start + 2 ] = colors[ vert_start + 3 ] = c;
				
				UVs[ vert_start ].x = atlas_left_top[ tex_index ].x;
				UVs[ vert_start+1].x = atlas_left_top[ tex_index ].x;
				UVs[ vert_start+2].x = atlas_right_bottom[ tex_index ].x;
				UVs[ vert_start+3].x = atlas_right_bottom[ tex_index ].x;
				
				UVs[ vert_start+2].y = atlas_left_top[ tex_index ].y;
				UVs[ vert_start+3].y = atlas_right_bottom[ tex_index ].y;
				UVs[ vert_start ].y = atlas_right_bottom[ tex_index ].y;
				UVs[ vert_start+1].y = atlas_left_top[ tex_index ].y;
				
				quadIndex++;
			}
		}
		
		
		
		
		/// <summary>
		/// Axis-aligned quad centered on position, with scale as a direct half-extent in world
		/// units, not multiplied by the sprite's size. A scale of (1, 1) draws a 2 by 2 quad.
		/// </summary>
		public void DrawQuad( Vector2 position, Vector2 scale, Color c, int tex_index){
			if( quadIndex < numTotalQuads ) {
				int vert_start = quadIndex * 4;
				
				vertices[ vert_start ].x = position.x - scale.x;
				vertices[ vert_start + 1].x = position.x - scale.x;
				vertices[ vert_start + 2].x = position.x + scale.x;
				vertices[ vert_start + 3].x = position.x + scale.x;
				vertices[ vert_start ].y = - position.y - scale.y;
				vertices[ vert_start + 1].y = -position.y + scale.y;
				vertices[ vert_start + 2].y = -position.y + scale.y;
				vertices[ vert_start + 3].y = -position.y - scale.y;
				
				vertices[ vert_start ].z = vertices[ vert_start + 1].z = vertices[ vert_start + 2].z = vertices[vert_start+3].z = z_offset;
				
				colors[ vert_start ] = colors[ vert_start + 1 ] = colors[ vert_start + 2 ] = colors[ vert_start + 3 ] = c;
				
				UVs[ vert_start ].x = atlas_left_top[ tex_index ].x;
				UVs[ vert_start+1].x = atlas_left_top[ tex_index ].x;
				UVs[ vert_start+2].x = atlas_right_bottom[ tex_index ].x;
				UVs[ vert_start+3].x = atlas_right_bottom[ tex_index ].x;
				
				UVs[ vert_start+2].y = atlas_left_top[ tex_index ].y;
				UVs[ vert_start+3].y = atlas_right_bottom[ tex_index ].y;
				UVs[ vert_start ].y = atlas_right_bottom[ tex_index ].y;
				UVs[ vert_start+1].y = atlas_left_top[ tex_index ].y;
				
				quadIndex++;
			}
		}
		
		
	}
}
