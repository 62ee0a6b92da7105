/*
 * Fills the shared vertices, colors and UVs buffers with textured quads, four vertices per quad
 * starting at quadIndex*4, and advances quadIndex after each one. Every method negates position.y,
 * sets all four z values to z_offset, and maps the quad onto an atlas cell whose corners come from
 * atlas_left_top and atlas_right_bottom for tex_index. All methods use the same vertex order: 0
 * and 3 on the -h side, 1 and 2 on the +h side, 0 and 1 on the -w side, so the same UV pattern
 * lines up across methods. Once quadIndex reaches numTotalQuads, further calls write nothing and
 * leave quadIndex unchanged. The bar methods need three free slots and write all three quads or
 * none.
 */
using UnityEngine;
namespace Ralvelia 
{
	public partial class RGame
	{
		//Draw quad - not rotated
		public void DrawQuadUI(Vector2 position,float w,float h,Color c,float a,int tex_index)
		{
			// Draws an axis-aligned quad centred on position. w and h are half-extents, so the
			// quad is 2w wide and 2h tall. When the buffer is full, the quad is dropped silently.
			if(quadIndex<numTotalQuads)
			{
				// Color is a struct, so overwriting its alpha with a only changes the local copy,
				// not the caller's value.
				c.a=a;
				int index=quadIndex*4;
				// Corner 0 is (x-w, -y-h), 1 is (x-w, -y+h), 2 is (x+w, -y+h) and 3 is (x+w,
				// -y-h). For example, position (5,3), w 2, h 1 gives corners (3,-4), (3,-2),
				// (7,-2), (7,-4).
				vertices[index].x=position.x- w;
				vertices[index+1].x=position.x- w;
				vertices[index+2].x=position.x+ w;
				vertices[index+3].x=position.x+ w;
				vertices[index].y= -position.y - h;
				vertices[index+1].y= -position.y + h;
				vertices[index+2].y= -position.y + h;
				vertices[index+3].y= -position.y - h;
				vertices[index+3].z=vertices[index+2].z=vertices[index+1].z=vertices[index].z=z_offset;
				colors[index+3]=colors[index+2]=colors[index+1]=colors[index]=c;
				// The -h corners 0 and 3 take atlas_right_bottom.y and the +h corners 1 and 2 take
				// atlas_left_top.y. Left corners take atlas_left_top.x and right corners take
				// atlas_right_bottom.x.
				UVs[index].x=atlas_left_top[tex_index].x;
				UVs[index+1].x=atlas_left_top[tex_index].x;
				UVs[index+2].x=atlas_right_bottom[tex_index].x;
				UVs[index+3].x=atlas_right_bottom[tex_index].x;
				UVs[index+2].y=atlas_left_top[tex_index].y;
				UVs[index+3].y=atlas_right_bottom[tex_index].y;
				UVs[index].y=atlas_right_bottom[tex_index].y;
				UVs[index+1].y=atlas_left_top[tex_index].y;
				// quadIndex moves on only after all four vertices are written, so the next quad
				// starts at the following block of four.
				quadIndex++;
			}
		}

		//Draw quad - rotated
		public void DrawQuadUIRotated(Vector2 position,float w,float h,float rotation,Color c,float a,int tex_index)
		{
			// Same quad as DrawQuadUI, but each corner offset (±w, ±h) is turned by rotation,
			// which Mathf.Sin and Mathf.Cos take in radians.
			if(quadIndex<numTotalQuads)
			{
				float sin=Mathf.Sin(rotation);
				float cos=Mathf.Cos(rotation);
				c.a=a;
				int index=quadIndex*4;
				// A corner offset (dx, dy) becomes (dx*cos + dy*sin, dy*cos - dx*sin) before the
				// centre is added. With rotation 0 this reduces to the DrawQuadUI corners; with
				// rotation π/2, corner 0's offset (-w,-h) becomes (-h, w).
				vertices[index].x=position.x- cos*w-sin*h;
				vertices[index+1].x=position.x- cos*w+sin*h;
				vertices[index+2].x=position.x+ cos*w+sin*h;
				vertices[index+3].x=position.x+ cos*w-sin*h;
				vertices[index].y= -position.y - cos*h+sin*w;
				vertices[index+1].y= -position.y + cos*h+sin*w;
				vertices[index+2].y= -position.y + cos*h-sin*w;
				vertices[index+3].y= -position.y - cos*h-sin*w;
				vertices[index+3].z=vertices[index+2].z=vertices[index+1].z=vertices[index].z=z_offset;
				colors[index+3]=colors[index+2]=colors[index+1]=colors[index]=c;

				// UVs match DrawQuadUI, so the texture turns with the geometry.
				UVs[index].x=atlas_left_top[tex_index].x;
				UVs[index+1].x=atlas_left_top[tex_index].x;
				UVs[index+2].x=atlas_right_bottom[tex_index].x;
				UVs[index+3].x=atlas_right_bottom[tex_index].x;
				UVs[index+2].y=atlas_left_top[tex_index].y;
				UVs[index+3].y=atlas_right_bottom[tex_index].y;
				UVs[index].y=atlas_right_bottom[tex_index].y;
				UVs[index+1].y=atlas_left_top[tex_index].y;
				quadIndex++;
			}
		}
		
		//Draw quad - rotated
		public void DrawQuadUIRotatedFlip(Vector2 position,float w,float h,float rotation,Color c,float a,int tex_index)
		{
			// Geometry is identical to DrawQuadUIRotated; only the V coordinates differ.
			if(quadIndex<numTotalQuads)
			{
				float sin=Mathf.Sin(rotation);
				float cos=Mathf.Cos(rotation);
				c.a=a;
				int index=quadIndex*4;
				vertices[index].x=position.x- cos*w-sin*h;
				vertices[index+1].x=position.x- cos*w+sin*h;
				vertices[index+2].x=position.x+ cos*w+sin*h;
				vertices[index+3].x=position.x+ cos*w-sin*h;
				vertices[index].y= -position.y - cos*h+sin*w;
				vertices[index+1].y= -position.y + cos*h+sin*w;
				vertices[index+2].y= -position.y + cos*h-sin*w;
				vertices[index+3].y= -position.y - cos*h-sin*w;
				vertices[index+3].z=vertices[index+2].z=vertices[index+1].z=vertices[index].z=z_offset;
				colors[index+3]=colors[index+2]=colors[index+1]=colors[index]=c;

				UVs[index].x=atlas_left_top[tex_index].x;
				UVs[index+1].x=atlas_left_top[tex_index].x;
				UVs[index+2].x=atlas_right_bottom[tex_index].x;
				UVs[index+3].x=atlas_right_bottom[tex_index].x;
				// V is swapped relative to DrawQuadUIRotated: the -h corners now take
				// atlas_left_top.y and the +h corners atlas_right_bottom.y, mirroring the image
				// vertically within the rotated quad.
				UVs[index].y=atlas_left_top[tex_index].y;
				UVs[index+1].y=atlas_right_bottom[tex_index].y;
				UVs[index+2].y=atlas_right_bottom[tex_index].y;
				UVs[index+3].y=atlas_left_top[tex_index].y;
				quadIndex++;
			}
		}
		
		//Draw bar vertical
		public void DrawBarVertical(Vector2 position,Vector2 scale,float height,Color c,int tex_index)
		{
			// Builds a bar from three stacked quads of width 2*scale.x: a bottom cap, a stretched
			// body and a top cap. The guard requires quadIndex+2 < numTotalQuads so all three
			// slots fit. Unlike DrawQuadUI, c's alpha is used as given.
			if(quadIndex<numTotalQuads-2)
			{
				int index=quadIndex*4;
				vertices[index].x=position.x- scale.x;
				vertices[index+1].x=position.x- scale.x;
				vertices[index+2].x=position.x+ scale.x;
				vertices[index+3].x=position.x+ scale.x;
				// The bottom cap spans -position.y-scale.y up to -position.y and samples the half
				// of the atlas cell from atlas_right_bottom.y to the V midpoint.
				vertices[index].y= -position.y - scale.y;
				vertices[index+1].y= -position.y;
				vertices[index+2].y= -position.y;
				vertices[index+3].y= -position.y - scale.y;
				vertices[index+3].z=vertices[index+2].z=vertices[index+1].z=vertices[index].z=z_offset;
				colors[index+3]=colors[index+2]=colors[index+1]=colors[index]=c;
				UVs[index].x=atlas_left_top[tex_index].x;
				UVs[index+1].x=atlas_left_top[tex_index].x;
				UVs[index+2].x=atlas_right_bottom[tex_index].x;
				UVs[index+3].x=atlas_right_bottom[tex_index].x;
				// Corners 1 and 2 at the seam get the V midpoint, so the cap meets the body on the
				// same texel row.
				UVs[index+2].y=(atlas_left_top[tex_index].y+atlas_right_bottom[tex_index].y)*0.5f;
				UVs[index+3].y=atlas_right_bottom[tex_index].y;
				UVs[index].y=atlas_right_bottom[tex_index].y;
				UVs[index+1].y=UVs[index+2].y;
				quadIndex++;

				index=quadIndex*4;
				vertices[index].x=position.x- scale.x;
				vertices[index+1].x=position.x- scale.x;
				vertices[index+2].x=position.x+ scale.x;
				vertices[index+3].x=position.x+ scale.x;
				// The body spans -position.y to -position.y+height. All four V values are the
				// midpoint, so one texture row is stretched over any height, and height 0 gives a
				// zero-size body.
				vertices[index].y= -position.y;
				vertices[index+1].y= -position.y + height;
				vertices[index+2].y= -position.y + height;
				vertices[index+3].y= -position.y;
				vertices[index+3].z=vertices[index+2].z=vertices[index+1].z=vertices[index].z=z_offset;
				colors[index+3]=colors[index+2]=colors[index+1]=colors[index]=c;
				UVs[index].x=atlas_left_top[tex_index].x;
				UVs[index+1].x=atlas_left_top[tex_index].x;
				UVs[index+2].x=atlas_right_bottom[tex_index].x;
				UVs[index+3].x=atlas_right_bottom[tex_index].x;
				UVs[index+2].y=(atlas_left_top[tex_index].y+atlas_right_bottom[tex_index].y)*0.5f;
				UVs[index+3].y=UVs[index+2].y;
				UVs[index].y=UVs[index+2].y;
				UVs[index+1].y=UVs[index+2].y;
				quadIndex++;

				index=quadIndex*4;
				vertices[index].x=position.x- scale.x;
				vertices[index+1].x=position.x- scale.x;
				vertices[index+2].x=position.x+ scale.x;
				vertices[index+3].x=position.x+ scale.x;
				// The top cap sits above the body, from -position.y+height to
				// -position.y+height+scale.y, sampling from the midpoint to atlas_left_top.y. For
				// example, position (0,0), scale (1,2), height 10 gives spans -2..0, 0..10 and
				// 10..12 on the negated axis.
				vertices[index].y= -position.y + height;
				vertices[index+1].y= -position.y + height +scale.y;
				vertices[index+2].y= -position.y + height + scale.y;
				vertices[index+3].y= -position.y +height ;
				vertices[index+3].z=vertices[index+2].z=vertices[index+1].z=vertices[index].z=z_offset;
				colors[index+3]=colors[index+2]=colors[index+1]=colors[index]=c;
				UVs[index].x=atlas_left_top[tex_index].x;
				UVs[index+1].x=atlas_left_top[tex_index].x;
				UVs[index+2].x=atlas_right_bottom[tex_index].x;
				UVs[index+3].x=atlas_right_bottom[tex_index].x;
				UVs[index+2].y=atlas_left_top[tex_index].y;
				UVs[index+3].y=(atlas_left_top[tex_index].y+atlas_right_bottom[tex_index].y)*0.5f;
				UVs[index].y=UVs[index+3].y;
				UVs[index+1].y=atlas_left_top[tex_index].y;
				quadIndex++;
			}
		}

		//Draw quad rotated partiallu faded
		public void DrawQuadRotatedFaded(Vector2 position,Vector2 scale,float rotation,Color c,int tex_index,int dir)
		{
			// Draws a rotated quad, with scale as half-extents and rotation as in
			// DrawQuadUIRotated, and makes one edge fully transparent, chosen by dir.
			if(quadIndex<numTotalQuads)
			{
				float sin=Mathf.Sin(rotation);
				float cos=Mathf.Cos(rotation);

				int index=quadIndex*4;
				vertices[index].x=position.x- cos*scale.x-sin*scale.y;
				vertices[index+1].x=position.x- cos*scale.x+sin*scale.y;
				vertices[index+2].x=position.x+ cos*scale.x+sin*scale.y;
				vertices[index+3].x=position.x+ cos*scale.x-sin*scale.y;

				vertices[index].y=		-position.y- cos*scale.y+sin*scale.x;
				vertices[index+1].y=	-position.y+cos*scale.y+ sin*scale.x;
				vertices[index+2].y=	-position.y+ cos*scale.y-sin*scale.x;
				vertices[index+3].y=	-position.y-cos*scale.y -sin*scale.x;
				vertices[index+3].z=vertices[index+2].z=vertices[index+1].z=vertices[index].z=z_offset;
				// All four vertices start with c. Then dir zeroes alpha on one pair of adjacent
				// corners, while the opposite pair keeps c.a.
				colors[index+3]=colors[index+2]=colors[index+1]=colors[index]=c;

				switch(dir)
				{
				// Edges are named in the unrotated frame. dir 0 clears corners 0 and 1 (the
				// -scale.x edge), 1 clears 1 and 2 (+scale.y), 2 clears 2 and 3 (+scale.x), and 3
				// clears 3 and 0 (-scale.y). Any other value leaves the quad unfaded.
				case 0:
					colors[index].a=0.0f;
					colors[index+1].a=0.0f;
					break;
				case 1:
					colors[index+1].a=0.0f;
					colors[index+2].a=0.0f;
					break;
				case 2:
					colors[index+2].a=0.0f;
					colors[index+3].a=0.0f;
					break;
				case 3:
					colors[index+3].a=0.0f;
					colors[index].a=0.0f;
					break;
				}
				UVs[index].x=atlas_left_top[tex_index].x;
				UVs[index+1].x=atlas_left_top[tex_index].x;
				UVs[index+2].x=atlas_right_bottom[tex_index].x;
				UVs[index+3].x=atlas_right_bottom[tex_index].x;
				UVs[index+2].y=atlas_left_top[tex_index].y;
				UVs[index+3].y=atlas_right_bottom[tex_index].y;
				UVs[index].y=atlas_right_bottom[tex_index].y;
				UVs[index+1].y=atlas_left_top[tex_index].y;
				quadIndex++;
			}
		}

		//Draw quad with option to flip the tile
		public void DrawQuadFlip(Vector2 position,Vector2 scale,Color c,int tex_index,bool flip)
		{
			// Axis-aligned quad with half-extents scale. flip only changes which V goes to which
			// corner; geometry and U stay the same.
			if(quadIndex<numTotalQuads)
			{
				int index=quadIndex*4;
				vertices[index].x=position.x- scale.x;
				vertices[index+1].x=position.x- scale.x;
				vertices[index+2].x=position.x+ scale.x;
				vertices[index+3].x=position.x+ scale.x;
				vertices[index].y= -position.y - scale.y;
				vertices[index+1].y= -position.y + scale.y;
				vertices[index+2].y= -position.y + scale.y;
				vertices[index+3].y= -position.y - scale.y;
				vertices[index+3].z=vertices[index+2].z=vertices[index+1].z=vertices[index].z=z_offset;
				colors[index+3]=colors[index+2]=colors[index+1]=colors[index]=c;

				if(!flip)
				{
					UVs[index].x=atlas_left_top[tex_index].x;
					UVs[index+1].x=atlas_left_top[tex_index].x;
					UVs[index+2].x=atlas_right_bottom[tex_index].x;
					UVs[index+3].x=atlas_right_bottom[tex_index].x;
					UVs[index+2].y=atlas_left_top[tex_index].y;
					UVs[index+3].y=atlas_right_bottom[tex_index].y;
					UVs[index].y=atlas_right_bottom[tex_index].y;
					UVs[index+1].y=atlas_left_top[tex_index].y;
				}
				else
				{
					// The flipped case gives the -scale.y corners atlas_left_top.y and the
					// +scale.y corners atlas_right_bottom.y, mirroring the tile vertically.
					UVs[index].x=atlas_left_top[tex_index].x;
					UVs[index+1].x=atlas_left_top[tex_index].x;
					UVs[index+2].x=atlas_right_bottom[tex_index].x;
					UVs[index+3].x=atlas_right_bottom[tex_index].x;
					UVs[index].y=atlas_left_top[tex_index].y;
					UVs[index+1].y=atlas_right_bottom[tex_index].y;
					UVs[index+2].y=atlas_right_bottom[tex_index].y;
					UVs[index+3].y=atlas_left_top[tex_index].y;
				}
				quadIndex++;
			}
		}

		//Draw quad partially
		public void DrawQuadPartial(Vector2 position,Vector2 scale,Color c,float partial,int tex_index,bool flip)
		{
			// Draws the central band of a quad: the vertical half-extent is scale.y*partial, and
			// the V range is cut by the same fraction, so the texture is cropped rather than
			// squashed.
			if(quadIndex<numTotalQuads)
			{
				int index=quadIndex*4;
				vertices[index].x=position.x- scale.x;
				vertices[index+1].x=position.x- scale.x;
				vertices[index+2].x=position.x+ scale.x;
				vertices[index+3].x=position.x+ scale.x;
				vertices[index].y= -position.y - scale.y*partial;
				vertices[index+1].y= -position.y + scale.y*partial;
				vertices[index+2].y= -position.y + scale.y*partial;
				vertices[index+3].y= -position.y - scale.y*partial;
				vertices[index+3].z=vertices[index+2].z=vertices[index+1].z=vertices[index].z=z_offset;
				colors[index+3]=colors[index+2]=colors[index+1]=colors[index]=c;
				// Weights are 0.5-partial/2 and 0.5+partial/2, symmetric about the centre of the
				// cell. partial 1 gives weights 0 and 1, partial 0.5 gives 0.25 and 0.75, and
				// partial 0 gives 0.5 twice, where the quad also has no height.
				float tmp1=WeightedAverage(atlas_left_top[tex_index].y,atlas_right_bottom[tex_index].y,0.5f-partial*0.5f);
				float tmp2=WeightedAverage(atlas_left_top[tex_index].y,atlas_right_bottom[tex_index].y,0.5f+partial*0.5f);

				if(!flip)
				{
					UVs[index].x=atlas_left_top[tex_index].x;
					UVs[index+1].x=atlas_left_top[tex_index].x;
					UVs[index+2].x=atlas_right_bottom[tex_index].x;
					UVs[index+3].x=atlas_right_bottom[tex_index].x;
					// Unflipped, the +h corners 1 and 2 take tmp1, the value from the smaller
					// weight, and the -h corners 0 and 3 take tmp2.
					UVs[index+2].y=tmp1;
					UVs[index+3].y=tmp2;
					UVs[index].y=tmp2;
					UVs[index+1].y=tmp1;
				}
				else
				{
					UVs[index].x=atlas_left_top[tex_index].x;
					UVs[index+1].x=atlas_left_top[tex_index].x;
					UVs[index+2].x=atlas_right_bottom[tex_index].x;
					UVs[index+3].x=atlas_right_bottom[tex_index].x;
					// Flip swaps tmp1 and tmp2 between the two edges.
					UVs[index].y=tmp1;
					UVs[index+1].y=tmp2;
					UVs[index+2].y=tmp2;
					UVs[index+3].y=tmp1;
				}
				quadIndex++;
			}
		}

		//Draw quad partially with rotation
		public void DrawQuadPartialRotated(Vector2 position,Vector2 scale,float rotation,Color c,float partial,int tex_index,bool flip)
		{
			// Rotated form of DrawQuadPartial: the offsets (±scale.x, ±scale.y*partial) go through
			// the same rotation as DrawQuadUIRotated, and the UVs are cropped the same way.
			if(quadIndex<numTotalQuads)
			{
				float sin=Mathf.Sin(rotation);
				float cos=Mathf.Cos(rotation);
				int index=quadIndex*4;
				vertices[index].x=position.x- cos*scale.x-sin*scale.y*partial;
				vertices[index+1].x=position.x- cos*scale.x+sin*scale.y*partial;
				vertices[index+2].x=position.x+ cos*scale.x+sin*scale.y*partial;
				vertices[index+3].x=position.x+ cos*scale.x-sin*scale.y*partial;
				vertices[index].y= -position.y - (scale.y*partial)*cos+sin*scale.x;
				vertices[index+1].y= -position.y +( scale.y*partial)*cos+sin*scale.x;
				vertices[index+2].y= -position.y + (scale.y*partial)*cos-sin*scale.x;
				vertices[index+3].y= -position.y - (scale.y*partial)*cos-sin*scale.x;
				vertices[index+3].z=vertices[index+2].z=vertices[index+1].z=vertices[index].z=z_offset;
				colors[index+3]=colors[index+2]=colors[index+1]=colors[index]=c;
				float tmp1=WeightedAverage(atlas_left_top[tex_index].y,atlas_right_bottom[tex_index].y,0.5f-partial*0.5f);
				float tmp2=WeightedAverage(atlas_left_top[tex_index].y,atlas_right_bottom[tex_index].y,0.5f+partial*0.5f);

				if(!flip)
				{
					UVs[index].x=atlas_left_top[tex_index].x;
					UVs[index+1].x=atlas_left_top[tex_index].x;
					UVs[index+2].x=atlas_right_bottom[tex_index].x;
					UVs[index+3].x=atlas_right_bottom[tex_index].x;
					UVs[index+2].y=tmp1;
					UVs[index+3].y=tmp2;
					UVs[index].y=tmp2;
					UVs[index+1].y=tmp1;
				}
				else
				{
					UVs[index].x=atlas_left_top[tex_index].x;
					UVs[index+1].x=atlas_left_top[tex_index].x;
					UVs[index+2].x=atlas_right_bottom[tex_index].x;
					UVs[index+3].x=atlas_right_bottom[tex_index].x;
					UVs[index].y=tmp1;
					UVs[index+1].y=tmp2;
					UVs[index+2].y=tmp2;
					UVs[index+3].y=tmp1;
				}
				quadIndex++;
			}
		}

		//Draw quad as bar horizontal
		public void DrawSpriteBarHorizontal(Vector2 position,float w,float h,float middle,Color c,int tex_index)
		{
			// w, h and middle arrive as multiples of the sprite's atlas size and are scaled here.
			// They and position are value-type locals, so the caller's values are unchanged.
			w*=atlas_sprite_size[tex_index].x;
			h*=atlas_sprite_size[tex_index].y;
			middle*=atlas_sprite_size[tex_index].x;
			// Shifting left by half the middle width centres the stretched middle on the given x.
			// For example, middle 4 with sprite width 2 becomes 8, so the middle spans x-4 to x+4,
			// with caps w wide on each side.
			position.x=position.x-middle*0.5f;
			// Needs three free quad slots, as in DrawBarVertical; if they are not free, nothing is
			// drawn.
			if(quadIndex<numTotalQuads-2)
			{
				//left quad
				int index=quadIndex*4;
				// The left cap runs from position.x-w to position.x, so each cap is w wide while
				// the height is 2h. It samples U from atlas_left_top.x to the cell's U midpoint.
				vertices[index].x=position.x- w;
				vertices[index+1].x=position.x- w;
				vertices[index+2].x=position.x;
				vertices[index+3].x=position.x;
				vertices[index].y= -position.y - h;
				vertices[index+1].y= -position.y + h;
				vertices[index+2].y= -position.y + h;
				vertices[index+3].y= -position.y - h;
				vertices[index+3].z=vertices[index+2].z=vertices[index+1].z=vertices[index].z=z_offset;
				colors[index+3]=colors[index+2]=colors[index+1]=colors[index]=c;
				UVs[index].x=atlas_left_top[tex_index].x;
				UVs[index+1].x=atlas_left_top[tex_index].x;
				UVs[index+2].x=UVs[index+3].x=(atlas_left_top[tex_index].x+atlas_right_bottom[tex_index].x)*0.5f;
				UVs[index+2].y=atlas_left_top[tex_index].y;
				UVs[index+3].y=atlas_right_bottom[tex_index].y;
				UVs[index].y=atlas_right_bottom[tex_index].y;
				UVs[index+1].y=atlas_left_top[tex_index].y;
				quadIndex++;
				
				//middle quad
				index=quadIndex*4;
				vertices[index].x=position.x;
				vertices[index+1].x=position.x;
				vertices[index+2].x=position.x+ middle;
				vertices[index+3].x=position.x+ middle;
				vertices[index].y= -position.y - h;
				vertices[index+1].y= -position.y + h;
				vertices[index+2].y= -position.y + h;
				vertices[index+3].y= -position.y - h;
				vertices[index+3].z=vertices[index+2].z=vertices[index+1].z=vertices[index].z=z_offset;
				colors[index+3]=colors[index+2]=colors[index+1]=colors[index]=c;
				// Every middle corner uses the U midpoint, stretching one texel column over the
				// middle width. Middle 0 collapses it, and the caps meet.
				UVs[index+3].x=UVs[index+2].x=UVs[index+1].x=UVs[index].x=(atlas_left_top[tex_index].x+atlas_right_bottom[tex_index].x)*0.5f;
				UVs[index+2].y=atlas_left_top[tex_index].y;
				UVs[index+3].y=atlas_right_bottom[tex_index].y;
				UVs[index].y=atlas_right_bottom[tex_index].y;
				UVs[index+1].y=atlas_left_top[tex_index].y;
				quadIndex++;
				//right quad
				index=quadIndex*4;
				vertices[index].x=position.x+ middle;
				vertices[index+1].x=position.x+ middle;
				vertices[index+2].x=position.x+ middle+w;
				vertices[index+3].x=position.x+ middle+w;
				vertices[index].y= -position.y - h;
				vertices[index+1].y= -position.y + h;
				vertices[index+2].y= -position.y + h;
				vertices[index+3].y= -position.y - h;
				vertices[index+3].z=vertices[index+2].z=vertices[index+1].z=vertices[index].z=z_offset;
				colors[index+3]=colors[index+2]=colors[index+1]=colors[index]=c;
				
				// The right cap samples from the U midpoint to atlas_right_bottom.x, the other
				// half of the cell from the left cap.
				UVs[index+1].x=UVs[index].x=(atlas_left_top[tex_index].x+atlas_right_bottom[tex_index].x)*0.5f;
				UVs[index+3].x=UVs[index+2].x=atlas_right_bottom[tex_index].x;
				UVs[index+2].y=atlas_left_top[tex_index].y;
				UVs[index+3].y=atlas_right_bottom[tex_index].y;
				UVs[index].y=atlas_right_bottom[tex_index].y;
				UVs[index+1].y=atlas_left_top[tex_index].y;
				quadIndex++;
			}
		}
	}
}
