/*
 * Keeps a fixed pool of particle structs and fills it as a ring buffer. Every Create method writes
 * into the slot at next_particle, marks it alive, and advances the index modulo MAX_PARTICLES, so
 * once the pool is full the oldest slot is overwritten whether or not it is still alive. Pool size
 * and the burst multiplier hi_particles come from UnityManager.iparticles when the manager is
 * built, and UpdateParticlesHi can later refresh only the multiplier. Update advances every live
 * slot once per frame, fading, slowing, moving, growing and spinning it, and clears alive when
 * alpha or either scale drops below zero. Per-particle variety comes from game.rand_blend at
 * indices 0 to 19, and from UnityEngine.Random for angles and some speeds.
 */
using UnityEngine;

namespace Ralvelia
{
	//manages all particles in the game
	public class ParticleManager
	{
		/// <summary>
		/// Fields are written through the indexer (particle[i].field = ...) so the change lands in
		/// the array element itself; because ParticleStruct is a struct, copying an element to a
		/// local and changing that local would leave the pool unchanged.
		/// </summary>
		public ParticleStruct[] particle;
		/// <summary>
		/// The constructor replaces this before the array is allocated. It must stay equal to
		/// particle.Length, since every loop and the ring-index wrap use it.
		/// </summary>
		public int MAX_PARTICLES = 1500;
		/// <summary>
		/// Multiplies the cnt argument of every burst method; with the default branch's multiplier
		/// of 3, a request for 10 particles creates 30.
		/// </summary>
		public int hi_particles = 1; //increases the amount of particles created from explosions and such
		/// <summary>
		/// Slot the next Create call writes to; it stays in 0..MAX_PARTICLES-1 because each write
		/// advances it modulo MAX_PARTICLES.
		/// </summary>
		public int next_particle = 0;

		/// <summary>
		/// Handed to every slot through Initialize; the Create methods read game.rand_blend from it
		/// for their blend factors.
		/// </summary>
		public RGame game;

		/// <summary>
		/// The pool is allocated once here from the setting read at this moment; a later change of
		/// UnityManager.iparticles reaches hi_particles through UpdateParticlesHi but never resizes
		/// the array.
		/// </summary>
		public ParticleManager(RGame g)
		{
			game = g;

			//particle settings
			switch (UnityManager.iparticles)
			{
				case 0:
					MAX_PARTICLES = 1500;
					hi_particles = 1;
					break;
				case 1:
					MAX_PARTICLES = 2500;
					hi_particles = 2;
					break;
				case 2:
					MAX_PARTICLES = 7500;
					hi_particles = 2;
					break;
				// Any value other than 0, 1 or 2, including negatives, falls to the largest pool
				// and multiplier.
				default:
					MAX_PARTICLES = 8500;
					hi_particles = 3;
					break;
			}



			particle = new ParticleStruct[MAX_PARTICLES];

			for(int i = 0; i < MAX_PARTICLES; i ++)
			{
				// Every slot starts dead with zero position, direction, growth and scale, so
				// Update skips all of them until a Create method fills one.
				particle[i].Initialize(game);
			}
		}

		/// <summary>
		/// Repeats the constructor's multiplier table without touching MAX_PARTICLES, so it is the
		/// call to make after the particle setting changes at run time.
		/// </summary>
		public void UpdateParticlesHi()
		{
			//particle settings
			switch (UnityManager.iparticles)
			{
				case 0:
					hi_particles = 1;
					break;
				case 1:
					hi_particles = 2;
					break;
				case 2:
					hi_particles = 2;
					break;
				default:
					hi_particles = 3;
					break;
			}
		}

		/// <summary>
		/// Places one still particle with no direction, speed, friction or spin, so only the decay
		/// fade and the per-axis growth change it. It starts fully opaque; with dcy 0 and
		/// non-negative growth it stays alive until its slot is reused or DestroyAll runs.
		/// </summary>
		public void CreateTrail(Vector2 pos, float rot, Vector2 scl, Vector2 grw, Color clr, float dcy, int tx)
		{
			particle[next_particle].position.x = pos.x;
			particle[next_particle].position.y = pos.y;
			particle[next_particle].direction.x = 0.0f;
			particle[next_particle].direction.y = 0.0f;
			particle[next_particle].speed = 0.0f;
			particle[next_particle].decay = dcy;
			particle[next_particle].friction = 0.0f;
			particle[next_particle].rotation = rot;
			particle[next_particle].rot_speed = 0.0f;
			particle[next_particle].scale.x = scl.x;
			particle[next_particle].scale.y = scl.y;
			particle[next_particle].growth.x = grw.x;
			particle[next_particle].growth.y = grw.y;
			particle[next_particle].color = clr;
			particle[next_particle].alpha = 1.0f;
			particle[next_particle].alive = true;
			particle[next_particle].tex_index = tx;

			// Wrap example: with MAX_PARTICLES 1500, after slot 1499 is written the index returns
			// to 0 and the next particle overwrites slot 0.
			next_particle = (next_particle + 1) % MAX_PARTICLES;

		}

		/// <summary>
		/// Like CreateTrail, but growth is the same on both axes, alpha is chosen by the caller and
		/// the color is blended between clr1 and clr2.
		/// </summary>
		public void CreateSimple(Vector2 pos, float rot, Color clr1, Color clr2, Vector2 scl, float grw, float dcy, float alpha, int tx)
		{
			particle[next_particle].position.x = pos.x;
			particle[next_particle].position.y = pos.y;
			particle[next_particle].direction.x = 0.0f;
			particle[next_particle].direction.y = 0.0f;
			particle[next_particle].speed = 0.0f;
			particle[next_particle].decay = dcy;
			particle[next_particle].friction = 0.0f;
			particle[next_particle].rotation = rot;
			particle[next_particle].rot_speed = 0.0f;
			particle[next_particle].scale.x = scl.x;
			particle[next_particle].scale.y = scl.y;
			particle[next_particle].growth.x = grw;
			particle[next_particle].growth.y = grw;
			// The blend factor is picked by the slot index, so the color depends on where
			// next_particle happens to be rather than on a fresh random draw.
			particle[next_particle].color = Color.Lerp(clr1, clr2, game.rand_blend[next_particle % 20]);
			particle[next_particle].alpha = alpha;
			particle[next_particle].alive = true;
			particle[next_particle].tex_index = tx;
			
			next_particle = (next_particle + 1) % MAX_PARTICLES;
		}

		/// <summary>
		/// Every ranged property uses the same rand_blend value, so decay, size, growth and color
		/// move together: with a factor of 0.25, sizes 1 to 3 give 1.5 and decays 2 to 6 give 3.
		/// </summary>
		public void CreateSimple2(Vector2 pos, float rot, Color clr1, Color clr2, float sz1, float sz2, float grw1, float grw2, float dcy1, float dcy2, float alpha, int tx)
		{
			particle[next_particle].position.x = pos.x;
			particle[next_particle].position.y = pos.y;
			particle[next_particle].direction.x = 0.0f;
			particle[next_particle].direction.y = 0.0f;
			particle[next_particle].speed = 0.0f;
			particle[next_particle].decay = dcy1 + (game.rand_blend[next_particle % 20] * (dcy2 - dcy1));
			particle[next_particle].friction = 0.0f;
			particle[next_particle].rotation = rot;
			particle[next_particle].rot_speed = 0.0f;
			
			// The chained assignment keeps the particle square, giving x and y the same size; the
			// next line does the same for growth.
			particle[next_particle].scale.y = particle[next_particle].scale.x = sz1 + (game.rand_blend[next_particle % 20] * (sz2 - sz1));
			particle[next_particle].growth.y = particle[next_particle].growth.x = grw1 + (game.rand_blend[next_particle % 20] * (grw2 - grw1));
			particle[next_particle].color = Color.Lerp(clr1, clr2, game.rand_blend[next_particle % 20]);
			particle[next_particle].alpha = alpha;
			particle[next_particle].alive = true;
			particle[next_particle].tex_index = tx;
			
			next_particle = (next_particle + 1) % MAX_PARTICLES;
		}


		/// <summary>
		/// Starts at a slot-chosen angle and spins at a rate between rot_spd1 and rot_spd2; angle
		/// and spin rate share one blend factor, so they rise together.
		/// </summary>
		public void CreateSimpleRandomRot(Vector2 pos, float rot_spd1, float rot_spd2, Color clr1, Color clr2, Vector2 scl, float grw, float dcy, float alpha, int tx)
		{
			particle[next_particle].position.x = pos.x;
			particle[next_particle].position.y = pos.y;
			particle[next_particle].direction.x = 0.0f;
			particle[next_particle].direction.y = 0.0f;
			particle[next_particle].speed = 0.0f;
			particle[next_particle].decay = dcy;
			particle[next_particle].friction = 0.0f;
			particle[next_particle].rotation = game.rand_blend[next_particle % 20]*RGame.DEGREES_360;
			particle[next_particle].rot_speed = rot_spd1 + game.rand_blend[next_particle % 20]*(rot_spd2 - rot_spd1);
			particle[next_particle].scale.x = scl.x;
			particle[next_particle].scale.y = scl.y;
			particle[next_particle].growth.x = grw;
			particle[next_particle].growth.y = grw;
			particle[next_particle].color = Color.Lerp(clr1, clr2, game.rand_blend[next_particle % 20]);
			particle[next_particle].alpha = alpha;
			particle[next_particle].alive = true;
			particle[next_particle].tex_index = tx;
			
			next_particle = (next_particle + 1) % MAX_PARTICLES;

		}

		/// <summary>
		/// Bursts streaks outward in random directions. Speed and vertical growth share the
		/// rand_blend value of the loop index, while color uses the entry five further on, so color
		/// is not tied to speed.
		/// </summary>
		public void CreateStreakExplosion(Vector2 pos, int cnt, float spd_min, float spd_max, Color clr1, Color clr2, float grw1, float grw2, Vector2 scl, int tx)
		{
			// cnt is scaled before the loop; a cnt of zero or less creates nothing.
			cnt *= hi_particles;

			Vector2 dir = Vector2.zero;
			float spd;
			float rot;
			Vector2 d = Vector2.zero;
			Vector2 p = Vector2.zero;
			
			for(int i = 0; i < cnt; i ++)
			{
				rot = UnityEngine.Random.Range(0.0f, RGame.DEGREES_360);
				dir.x = Mathf.Sin(rot);
				// Direction is (sin rot, -cos rot): rot 0 points along negative y, and a quarter
				// turn in radians points along positive x.
				dir.y = -Mathf.Cos(rot);
				spd = spd_min + game.rand_blend[i % 20]*(spd_max - spd_min);
				// Only d.y is set; d.x keeps the zero it was created with, so the streak grows
				// only along its length axis.
				d.y = grw1 + game.rand_blend[i % 20]*(grw2 - grw1);
				// The spawn point is pushed out by twice the speed; for example, speed 3 starts
				// the streak 6 units from pos along its direction.
				p.x = pos.x + dir.x * 2.0f * spd;
				p.y = pos.y + dir.y * 2.0f * spd;
				
				particle[next_particle].position.x = p.x;
				particle[next_particle].position.y = p.y;
				particle[next_particle].direction.x = dir.x;
				particle[next_particle].direction.y = dir.y;
				particle[next_particle].speed = spd;
				particle[next_particle].decay = 0.0f;
				// Decay is zero, so alpha stays at 1; these streaks leave the live set only when a
				// negative growth drives scale.y below zero, or when their slot is reused.
				particle[next_particle].friction = 0.01f;
				particle[next_particle].rotation = rot;
				particle[next_particle].rot_speed = 0.0f;
				particle[next_particle].scale.x = scl.x;
				particle[next_particle].scale.y = scl.y;
				particle[next_particle].growth.x = d.x;
				particle[next_particle].growth.y = d.y;
				particle[next_particle].color = Color.Lerp(clr1, clr2, game.rand_blend[(i+5) % 20]);
				particle[next_particle].alpha = 1.0f;
				particle[next_particle].alive = true;
				particle[next_particle].tex_index = tx;
				 
				next_particle = (next_particle + 1) % MAX_PARTICLES;
			}
		}

		/// <summary>
		/// Same burst as CreateStreakExplosion, except the spawn point sits a fixed offset from pos
		/// instead of twice the speed.
		/// </summary>
		public void CreateStreakExplosionOffset(Vector2 pos, int cnt, float spd_min, float spd_max, Color clr1, Color clr2, float grw1, float grw2, Vector2 scl, float offset, int tx)
		{
			cnt *= hi_particles;

			Vector2 dir = Vector2.zero;
			float spd;
			float rot;
			Vector2 d = Vector2.zero;
			Vector2 p = Vector2.zero;
			
			for(int i = 0; i < cnt; i ++)
			{
				rot = UnityEngine.Random.Range(0.0f, RGame.DEGREES_360);
				dir.x = Mathf.Sin(rot);
				dir.y = -Mathf.Cos(rot);
				spd = spd_min + game.rand_blend[i % 20]*(spd_max - spd_min);
				d.y = grw1 + game.rand_blend[i % 20]*(grw2 - grw1);
				p.x = pos.x + dir.x * offset;
				p.y = pos.y + dir.y * offset;
				
				particle[next_particle].position.x = p.x;
				particle[next_particle].position.y = p.y;
				particle[next_particle].direction.x = dir.x;
				particle[next_particle].direction.y = dir.y;
				particle[next_particle].speed = spd;
				particle[next_particle].decay = 0.0f;
				particle[next_particle].friction = 0.01f;
				particle[next_particle].rotation = rot;
				particle[next_particle].rot_speed = 0.0f;
				particle[next_particle].scale.x = scl.x;
				particle[next_particle].scale.y = scl.y;
				particle[next_particle].growth.x = d.x;
				particle[next_particle].growth.y = d.y;
				particle[next_particle].color = Color.Lerp(clr1, clr2, game.rand_blend[(i+5) % 20]);
				particle[next_particle].alpha = 1.0f;
				particle[next_particle].alive = true;
				particle[next_particle].tex_index = tx;
				
				next_particle = (next_particle + 1) % MAX_PARTICLES;
			}
		}

		/// <summary>
		/// Fires streaks in one shared direction rot from points scattered in a box of half-width
		/// x_r and half-height y_r around pos.
		/// </summary>
		public void CreateDirectionalStreaks(Vector2 pos, float x_r, float y_r, int cnt, float rot, float spd_min, float spd_max, Color clr1, Color clr2, float grw1, float grw2, float sx, float sy1, float sy2, int tx)
		{
			cnt *= hi_particles;

			for(int i = 0; i < cnt; i ++)
			{
				Vector2 dir = new Vector2(Mathf.Sin(rot), -Mathf.Cos(rot));
				Vector2 off = Vector2.right * UnityEngine.Random.Range(-x_r, x_r) + Vector2.up * UnityEngine.Random.Range(-y_r, y_r);
				Vector2 scl = new Vector2(sx, sy1 + game.rand_blend[i % 20]*(sy2 - sy1));


				float spd = spd_min + game.rand_blend[i % 20]*(spd_max - spd_min);

				particle[next_particle].position.x = pos.x + off.x;
				particle[next_particle].position.y = pos.y + off.y;
				particle[next_particle].direction.x = dir.x;
				particle[next_particle].direction.y = dir.y;
				particle[next_particle].speed = spd;
				particle[next_particle].decay = 0.0f;
				// Faster streaks lose speed faster: speed 10 gives friction 0.013, and speed 0
				// gives 0.003.
				particle[next_particle].friction = 0.001f*spd+0.003f;
				particle[next_particle].rotation = rot;
				particle[next_particle].rot_speed = 0.0f;
				particle[next_particle].scale.x = scl.x;
				particle[next_particle].scale.y = scl.y;
				particle[next_particle].growth.x = 0.0f;
				// Growth is keyed on next_particle, while length and speed are keyed on the loop
				// index i, so growth varies independently of those two.
				particle[next_particle].growth.y = grw1 + game.rand_blend[next_particle % 20]*(grw2 - grw1);
				particle[next_particle].color = Color.Lerp(clr1, clr2, game.rand_blend[(i+5) % 20]);
				particle[next_particle].alpha = 1.0f;
				particle[next_particle].alive = true;
				particle[next_particle].tex_index = tx;
				
				next_particle = (next_particle + 1) % MAX_PARTICLES;
			}
		}

		/// <summary>
		/// Sends streaks from a single point along one axis, in both senses.
		/// </summary>
		public void CreateSpreadGradientPoint(Vector2 pos, int cnt, float rot, float spd_min, float spd_max, Color clr1, Color clr2, float grw1, float grw2, float sx, float sy1, float sy2, int tx)
		{
			cnt *= hi_particles;

			Vector2 dir;
			float spd;
			Vector2 scl;

			for(int i = 0; i < cnt; i ++)
			{
				// Speed is a fresh random draw for each particle, rather than taken from
				// rand_blend.
				spd = UnityEngine.Random.Range(spd_min, spd_max);

				// The parity of the slot index picks the sense: even slots travel along rot, odd
				// ones along rot + pi. next_particle rises by one per particle and every pool size
				// the constructor sets is even, so consecutive particles alternate even across the
				// wrap.
				if(next_particle % 2 == 0)
					dir = game.AngleToVector(rot);
				else dir = game.AngleToVector(rot + Mathf.PI);
				scl = new Vector2(sx, sy1 + game.rand_blend[i % 20]*(sy2 - sy1));
				
				particle[next_particle].position.x = pos.x;
				particle[next_particle].position.y = pos.y;
				particle[next_particle].direction.x = dir.x;
				particle[next_particle].direction.y = dir.y;
				particle[next_particle].speed = spd;
				particle[next_particle].decay = 0.0f;
				// Speed 10 gives friction 0.025, and speed 0 gives 0.005.
				particle[next_particle].friction = 0.002f*spd+0.005f;
				particle[next_particle].rotation = rot;
				particle[next_particle].rot_speed = 0.0f;
				particle[next_particle].scale.x = scl.x;
				particle[next_particle].scale.y = scl.y;
				particle[next_particle].growth.x = 0.0f;
				particle[next_particle].growth.y = grw1 + game.rand_blend[next_particle % 20]*(grw2 - grw1);
				particle[next_particle].color = Color.Lerp(clr1, clr2, game.rand_blend[(i+5) % 20]);
				particle[next_particle].alpha = 1.0f;
				particle[next_particle].alive = true;
				particle[next_particle].tex_index = tx;
				
				next_particle = (next_particle + 1) % MAX_PARTICLES;
			}
		}

		/// <summary>
		/// Debris flies outward in random directions and starts dist + spd from pos, so faster
		/// pieces also begin farther out.
		/// </summary>
		public void CreateGradientDebris(Vector2 pos, int cnt, float spd_min, float spd_max, Color clr1, Color clr2, float grw1, float grw2, float sx, float sy1, float sy2, float rot_spd1, float rot_spd2, float dist, int tx)
		{
			cnt *= hi_particles;

			for(int i = 0; i < cnt; i ++)
			{
				float rot = UnityEngine.Random.Range(0.0f, RGame.DEGREES_360);
				Vector2 dir = new Vector2(Mathf.Sin(rot), -Mathf.Cos(rot));
				float spd = spd_min + game.rand_blend[i % 20]*(spd_max - spd_min);
				Vector2 scl = new Vector2(sx, sy1 + game.rand_blend[i % 20]*(sy2 - sy1));
				
				particle[next_particle].position.x = pos.x + dir.x * (dist + spd);
				particle[next_particle].position.y = pos.y + dir.y * (dist + spd);
				particle[next_particle].direction.x = dir.x;
				particle[next_particle].direction.y = dir.y;
				particle[next_particle].speed = spd;
				particle[next_particle].decay = 0.0f;
				particle[next_particle].friction = 0.005f;
				// Rotated a quarter turn from the travel angle, so the piece's length axis lies
				// across its path.
				particle[next_particle].rotation = rot + Mathf.PI/2.0f;
				particle[next_particle].rot_speed = 0.0f;
				particle[next_particle].scale.x = scl.x;
				particle[next_particle].scale.y = scl.y;
				particle[next_particle].growth.x = 0.0f;
				particle[next_particle].growth.y = grw1 + game.rand_blend[i % 20]*(grw2 - grw1);
				particle[next_particle].color = Color.Lerp(clr1, clr2, game.rand_blend[(i+5) % 20]);
				particle[next_particle].alpha = 1.0f;
				particle[next_particle].alive = true;
				particle[next_particle].tex_index = tx;
				
				next_particle = (next_particle + 1) % MAX_PARTICLES;
			}
		}

		/// <summary>
		/// Round dots burst from pos itself, with equal growth on both axes and fixed friction
		/// 0.005.
		/// </summary>
		public void CreateDotExplosion(Vector2 pos, int cnt, float spd_min, float spd_max, Color clr1, Color clr2, float grw1, float grw2, float sz, int tx)
		{
			cnt *= hi_particles;

			Vector2 dir = Vector2.zero;
			float spd;
			float rot;
			Vector2 d = Vector2.zero;
			
			for(int i = 0; i < cnt; i ++)
			{
				rot = UnityEngine.Random.Range(0.0f, RGame.DEGREES_360);
				dir.x = Mathf.Sin(rot);
				dir.y = -Mathf.Cos(rot);
				spd = spd_min + game.rand_blend[i % 20]*(spd_max - spd_min);
				d.x = d.y = grw1 + game.rand_blend[i % 20]*(grw2 - grw1);

			
				particle[next_particle].position.x = pos.x;
				particle[next_particle].position.y = pos.y;
				particle[next_particle].direction.x = dir.x;
				particle[next_particle].direction.y = dir.y;
				particle[next_particle].speed = spd;
				particle[next_particle].decay = 0.0f;
				particle[next_particle].friction = 0.005f;
				particle[next_particle].rotation = 0.0f;
				particle[next_particle].rot_speed = 0.0f;
				particle[next_particle].scale.x = sz;
				particle[next_particle].scale.y = sz;
				particle[next_particle].growth.x = d.x;
				particle[next_particle].growth.y = d.y;
				particle[next_particle].color = Color.Lerp(clr1, clr2, game.rand_blend[(i+5) % 20]);
				particle[next_particle].alpha = 1.0f;
				particle[next_particle].alive = true;
				particle[next_particle].tex_index = tx;
				
				next_particle = (next_particle + 1) % MAX_PARTICLES;
			}
		}

		/// <summary>
		/// Same as CreateDotExplosion, but the caller sets the friction.
		/// </summary>
		public void CreateDotExplosionFriction(Vector2 pos, int cnt, float spd_min, float spd_max, Color clr1, Color clr2, float grw1, float grw2, float friction, float sz, int tx)
		{
			cnt *= hi_particles;
			
			Vector2 dir = Vector2.zero;
			float spd;
			float rot;
			Vector2 d = Vector2.zero;
			
			for(int i = 0; i < cnt; i ++)
			{
				rot = UnityEngine.Random.Range(0.0f, RGame.DEGREES_360);
				dir.x = Mathf.Sin(rot);
				dir.y = -Mathf.Cos(rot);
				spd = spd_min + game.rand_blend[i % 20]*(spd_max - spd_min);
				d.x = d.y = grw1 + game.rand_blend[i % 20]*(grw2 - grw1);
				
				
				particle[next_particle].position.x = pos.x;
				particle[next_particle].position.y = pos.y;
				particle[next_particle].direction.x = dir.x;
				particle[next_particle].direction.y = dir.y;
				particle[next_particle].speed = spd;
				particle[next_particle].decay = 0.0f;
				particle[next_particle].friction = friction;
				particle[next_particle].rotation = 0.0f;
				particle[next_particle].rot_speed = 0.0f;
				particle[next_particle].scale.x = sz;
				particle[next_particle].scale.y = sz;
				particle[next_particle].growth.x = d.x;
				particle[next_particle].growth.y = d.y;
				particle[next_particle].color = Color.Lerp(clr1, clr2, game.rand_blend[(i+5) % 20]);
				particle[next_particle].alpha = 1.0f;
				particle[next_particle].alive = true;
				particle[next_particle].tex_index = tx;
				
				next_particle = (next_particle + 1) % MAX_PARTICLES;
			}
		}

		/// <summary>
		/// Same as CreateDotExplosion, but each dot starts dist units out along its own direction.
		/// </summary>
		public void CreateDotExplosionOffset(Vector2 pos, int cnt, float spd_min, float spd_max, Color clr1, Color clr2, float grw1, float grw2, float dist, float sz, int tx)
		{
			cnt *= hi_particles;
			
			Vector2 dir = Vector2.zero;
			float spd;
			float rot;
			Vector2 d = Vector2.zero;
			Vector2 p = Vector2.zero;
			
			for(int i = 0; i < cnt; i ++)
			{
				rot = UnityEngine.Random.Range(0.0f, RGame.DEGREES_360);
				dir.x = Mathf.Sin(rot);
				dir.y = -Mathf.Cos(rot);
				spd = spd_min + game.rand_blend[i % 20]*(spd_max - spd_min);
				d.x = d.y = grw1 + game.rand_blend[i % 20]*(grw2 - grw1);
				p.x = pos.x + dir.x * dist;
				p.y = pos.y + dir.y * dist;
				
				particle[next_particle].position.x = p.x;
				particle[next_particle].position.y = p.y;
				particle[next_particle].direction.x = dir.x;
				particle[next_particle].direction.y = dir.y;
				particle[next_particle].speed = spd;
				particle[next_particle].decay = 0.0f;
				particle[next_particle].friction = 0.005f;
				particle[next_particle].rotation = 0.0f;
				particle[next_particle].rot_speed = 0.0f;
				particle[next_particle].scale.x = sz;
				particle[next_particle].scale.y = sz;
				particle[next_particle].growth.x = d.x;
				particle[next_particle].growth.y = d.y;
				particle[next_particle].color = Color.Lerp(clr1, clr2, game.rand_blend[(i+5) % 20]);
				particle[next_particle].alpha = 1.0f;
				particle[next_particle].alive = true;
				particle[next_particle].tex_index = tx;
				
				next_particle = (next_particle + 1) % MAX_PARTICLES;
			}
		}
		
		/// <summary>
		/// Scatters motionless dots on a ring around pos; here spd is only the ring radius, between
		/// dist1 and dist2, and the particle itself gets zero speed.
		/// </summary>
		public void CreateDotRandom(Vector2 pos, int cnt, float dist1, float dist2, Color clr1, Color clr2, float grw, float sz, int tx)
		{
			cnt *= hi_particles;

			for(int i = 0; i < cnt; i ++)
			{
				float rot = UnityEngine.Random.Range(0.0f, RGame.DEGREES_360);
				float spd = dist1 + game.rand_blend[i % 20]*(dist2 - dist1);
				Vector2 off = new Vector2(Mathf.Sin(rot)*spd, -Mathf.Cos(rot)*spd);
				
				particle[next_particle].position.x = pos.x + off.x;
				particle[next_particle].position.y = pos.y + off.y;
				particle[next_particle].direction.x = 0.0f;
				particle[next_particle].direction.y = 0.0f;
				particle[next_particle].speed = 0.0f;
				particle[next_particle].decay = 0.0f;
				particle[next_particle].friction = 0.0f;
				particle[next_particle].rotation = 0.0f;
				particle[next_particle].rot_speed = 0.0f;
				particle[next_particle].scale.x = sz;
				particle[next_particle].scale.y = sz;
				// With negative grw the dot shrinks and dies once its scale falls below zero; with
				// zero or positive grw and no decay it stays until its slot is reused.
				particle[next_particle].growth.x = grw;
				particle[next_particle].growth.y = grw;
				particle[next_particle].color = Color.Lerp(clr1, clr2, game.rand_blend[(i+5) % 20]);
				particle[next_particle].alpha = 1.0f;
				particle[next_particle].alive = true;
				particle[next_particle].tex_index = tx;
				
				next_particle = (next_particle + 1) % MAX_PARTICLES;
			}
		}

		/// <summary>
		/// Advances every live slot once. Motion is multiplied by RGame.FRAMETIME_RATIO and the
		/// fade by RGame.FRAMETIME, so call it once per frame.
		/// </summary>
		public void Update()
		{
			for(int i = 0; i < MAX_PARTICLES; i ++)
			{
				if(particle[i].alive)
				{
					
					if(particle[i].decay != 0.0f)
					{
						// alpha is the linear life value and may go below zero, which ends the
						// particle at the check at the bottom of the loop.
						particle[i].alpha -= RGame.FRAMETIME*particle[i].decay;

						if(particle[i].alpha < 1.0f)
						{
							// Visible opacity follows 1 - (1 - alpha)^3, so it stays high and
							// drops late: alpha 0.5 shows 0.875 and alpha 0.2 shows 0.488. Without
							// decay, color.a keeps whatever alpha the caller's color carried.
							particle[i].color.a = Mathf.Min(1.0f, 1.0f - (1.0f - particle[i].alpha) * (1.0f - particle[i].alpha) * (1.0f - particle[i].alpha));
						}
					}

					//friction
					if(particle[i].speed <= 0.0f) particle[i].speed = 0.0f;
					else particle[i].speed -= (particle[i].friction + particle[i].friction * particle[i].speed)*RGame.FRAMETIME_RATIO;

					// The speed used here was just reduced by (friction + friction * speed) times
					// the frame ratio; for example, friction 0.01 at speed 5 removes 0.06 per unit
					// of ratio. The zero check runs before the subtraction, so the clamp to zero
					// takes effect on the following frame.
					particle[i].position.x += particle[i].direction.x*particle[i].speed*RGame.FRAMETIME_RATIO;
					particle[i].position.y += particle[i].direction.y*particle[i].speed*RGame.FRAMETIME_RATIO;

					// Negative growth is how a particle without decay dies, through the scale
					// check below.
					particle[i].scale.x += particle[i].growth.x*RGame.FRAMETIME_RATIO;
					particle[i].scale.y += particle[i].growth.y*RGame.FRAMETIME_RATIO;

					// Keeps rotation within one turn in either sign, because C# % keeps the sign
					// of the left operand.
					if(particle[i].rot_speed != 0.0f) particle[i].rotation = (particle[i].rotation + particle[i].rot_speed*RGame.FRAMETIME_RATIO)%(Mathf.PI*2.0f);
					
					// This is the only place a particle leaves the live set; its fields stay in
					// the slot until a Create call overwrites them.
					if(particle[i].alpha < 0.0f || particle[i].scale.x < 0.0f || particle[i].scale.y < 0.0f) particle[i].alive = false;
				}
			}
		}

		/// <summary>
		/// Clears every slot's alive flag and restarts the ring at slot 0; the other fields are
		/// left in place and are overwritten by the next Create calls.
		/// </summary>
		public void DestroyAll()
		{
			for(int i = 0; i < MAX_PARTICLES; i ++)
			{
				particle[i].alive = false;
			}
			next_particle = 0;
		}
	}

	#region Structures

	/// <summary>
	/// Plain data for one particle; the fields are public because ParticleManager writes them in
	/// place inside its array.
	/// </summary>
	public struct ParticleStruct
	{
		public Vector2 position;
		public Vector2 direction;
		
		public float speed;
		public float friction;
		public float decay;
		
		public Vector2 growth;
		
		public float alpha;
		public Color color;
		public Vector2 scale;
		public float rotation;
		public float rot_speed;

		public int tex_index;

		public bool alive;

		public RGame game;

		/// <summary>
		/// Resets only alive, position, direction, growth and scale; speed, alpha, color and the
		/// remaining fields keep their default values from the array allocation.
		/// </summary>
		public void Initialize(RGame g)
		{
			game = g;
			alive = false;
			position = Vector2.zero;
			direction = Vector2.zero;
			growth = Vector2.zero;
			scale = Vector2.zero;
		}
		
		/// <summary>
		/// Fills every motion and appearance field from the arguments and marks the particle alive,
		/// doing for one struct what the manager's Create methods do in place.
		/// </summary>
		public void Create(Vector2 pos, Vector2 dir, float spd, float dcy, float frc, float rot, float rot_spd, Vector2 scl, Vector2 grw, Color clr, float a, int tx)
		{
			if(alive) alive = true;
			
			position = pos;
			alpha = a;
			color = clr;
			decay = dcy;
			speed = spd;
			friction = frc;
			direction = dir;
			rotation = rot;
			rot_speed = rot_spd;
			scale.x = scl.x;
			scale.y = scl.y;
			growth = grw;
			
			alive = true;

			tex_index = tx;
		}
		
		public void Destroy()
		{
			alive = false;
		}

		/// <summary>
		/// Steps one particle with the same fade, friction, motion, growth, spin and death rules as
		/// ParticleManager.Update, but without FRAMETIME_RATIO on motion, so each call is one fixed
		/// step; Mathf.Max clamps speed to zero within that same step.
		/// </summary>
		public void Update()
		{
			if(decay != 0.0f)
			{
				alpha -= RGame.FRAMETIME*decay;
				
				if(alpha < 1.0f)
				{
					color.a = Mathf.Min(1.0f, 1.0f - (1.0f - alpha) * (1.0f - alpha) * (1.0f - alpha));
				}
			}
			
			//friction
			speed = Mathf.Max(speed - (friction + friction * speed), 0.0f);
			position.x += direction.x*speed;
			position.y += direction.y*speed;
			
			scale.x += growth.x;
			scale.y += growth.y;
			
			// The same sign-preserving wrap to one turn as in the manager's Update.
			if(rot_speed != 0.0f) rotation = (rotation + rot_speed)%(Mathf.PI*2.0f);
			
			// Destroy only clears alive; the return ends the step and leaves the other fields as
			// computed.
			if(alpha < 0.0f || scale.x < 0.0f || scale.y < 0.0f)
			{
				Destroy();
				return;
			}
		}
	}
#endregion Structures
}
