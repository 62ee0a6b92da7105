/*
 * Keeps a fixed pool of player projectiles and runs their life cycle. The manager builds all
 * MAX_PROJECTILES objects up front. CreatePlayerProjectile and CreatePlayerMine fill the slot at
 * next_projectile, raise num_projectiles and then rescan for a free slot. Each frame, Update
 * advances every live projectile and lets it die on borders or when its timer runs out.
 * Projectile.Destroy spawns the per-type effects, marks the slot dead and lowers num_projectiles
 * through game.projectile_manager, so the count is shared state that both classes change.
 */
using UnityEngine;

namespace Ralvelia
{
	public enum ProjectileType
	{
		NORMAL,BLASTER,HOMING,BALLISTIC,MINE
	}
	/// <summary>
	/// Owns the projectile pool; slots are reused by their alive flag and are never reallocated.
	/// </summary>
	public class ProjectileManager
	{
		public static int MAX_PROJECTILES=200;
		public int num_projectiles;
		public int num_player_projectiles;
		/// <summary>
		/// Slot that the next Create call fills, or -1 when FindNextProjectile sees num_projectiles
		/// at MAX_PROJECTILES.
		/// </summary>
		public int next_projectile;
		public Projectile[] projectile;
		public int[] player_sorter;
		public int[] sorter;
		public RGame game;
		public ProjectileManager(RGame g)
		{
			game=g;
			projectile=new Projectile[MAX_PROJECTILES];
			for(int i=0;i<MAX_PROJECTILES;i++)
			{
				projectile[i]=new Projectile(game);
			}
			player_sorter=new int[MAX_PROJECTILES];
			sorter=new int[MAX_PROJECTILES];
		}
		/// <summary>
		/// Writes the indices of live slots in ascending order into both sorter and player_sorter,
		/// so both arrays hold the same list; only num_player_projectiles records its length.
		/// </summary>
		public void SortProjectiles()
		{
			int count=0;
			int count2=0;
			for(int i=0;i<MAX_PROJECTILES;i++)
			{
				if(projectile[i].alive)
				{
					sorter[count]=i;
					count++;
					player_sorter[count2]=i;
					count2++;
				}
			}
			num_player_projectiles=count2;
		}
		/// <summary>
		/// Compares squared distances to avoid a square root; with range 10, projectiles closer
		/// than sqrt(100) are destroyed without the blocked effect.
		/// </summary>
		public void PlayerSplash(Vector2 pos, float range)
		{
			for(int i=0;i<MAX_PROJECTILES;i++)
			{
				if(projectile[i].alive)
				{
					Vector2 v=pos-projectile[i].position;
					if(v.SqrMagnitude()<range*range)
					{
						projectile[i].Destroy(false);
					}
				}
			}
		}
		public void DestroyAll()
		{
			for(int i=0;i<MAX_PROJECTILES;i++)
			{
				projectile[i].alive=false;
			}
			num_projectiles=0;
		}
		/// <summary>
		/// Bounds are strict and only x is tested, so a projectile exactly at x1 or x2, or at any
		/// y, survives.
		/// </summary>
		public void DestroyRange(float x1, float x2)
		{
			for(int i=0;i<MAX_PROJECTILES;i++)
			{
				if(projectile[i].alive&&projectile[i].position.x>x1&&projectile[i].position.x<x2)
				{
					projectile[i].Destroy(false);
				}
			}
		}
		public int CreatePlayerProjectile(Vector2 pos, float rot, ProjectileType pt, float spin, Player p)
		{
			// Refuses once 199 are live, so at most MAX_PROJECTILES-1 can come from this path; -1
			// tells the caller nothing was created.
			if(num_projectiles<MAX_PROJECTILES-1)
			{
				projectile[next_projectile].Create(pos,rot,next_projectile,pt,spin,p);
				num_projectiles++;
				// The index is saved before FindNextProjectile moves next_projectile to another
				// slot.
				int at_index=next_projectile;
				FindNextProjectile();
				return at_index;
			}
			return -1;
		}
		public int CreatePlayerMine(Vector2 pos, Vector2 move, ProjectileType pt, Player p)
		{
			if(num_projectiles<MAX_PROJECTILES-1)
			{
				projectile[next_projectile].CreateMine(pos,move,next_projectile,pt,p);
				num_projectiles++;
				int at_index=next_projectile;
				FindNextProjectile();
				return at_index;
			}
			return -1;
		}
		/// <summary>
		/// Takes the lowest-numbered dead slot, so freed slots near the start are reused first.
		/// </summary>
		public void FindNextProjectile()
		{
			if(num_projectiles<MAX_PROJECTILES)
			{
				for(int i=0;i<MAX_PROJECTILES;i++)
				{
					if(!projectile[i].alive)
					{
						next_projectile=i;
						return;
					}
				}
			}
			else
			{
				next_projectile=-1;
			}
		}
		public void Update()
		{
			for(int i=0;i<MAX_PROJECTILES;i++)
			{
				if(projectile[i].alive)
				{
					projectile[i].Update();
					// Checked again because Update can call Destroy on timer expiry, and a dead
					// projectile must not reach the border test.
					if(projectile[i].alive)
					{
						projectile[i].CollideWithBordersDie();
					}
				}
			}
		}
	}
	/// <summary>
	/// One pooled projectile whose look, speed, lifetime and behaviour are set by its
	/// ProjectileType when Create or CreateMine runs.
	/// </summary>
	public class Projectile:EntityBase
	{
		public int proj_num;
		public int texture_index;
		public int texture_index2;
		public float alpha;
		public Color color;
		public Color color2;
		public Color color3;
		public Vector2 scale;
		public Vector2 scale2;
		public float rot_spd;
		public Vector2 draw_vec1;
		public Vector2 draw_vec2;
		/// <summary>
		/// For mines this holds the level used to index the mine tables; Create resets it to 0.
		/// </summary>
		public int bounce_effect;
		/// <summary>
		/// Mine tables are indexed by bounce_effect, which holds the mine upgrade level.
		/// range_speed and range_timer are indexed by p.upgrades[(int)UpType.RANGE], so both levels must stay
		/// within 0..2.
		/// </summary>
		public float[] mine_range=new float[]{0,70,90};
		public int[] mine_particles=new int[]{0,25,30};
		public float[] mine_speed=new float[]{0,3,4};
		public float[] range_speed=new float[]{11,12,13};
		public float[] range_timer=new float[]{9,13,17};
		public float damage;
		public ProjectileType type;
		/// <summary>
		/// Cached homing direction, refreshed only on alternate frames and zero when no enemy was
		/// found.
		/// </summary>
		private Vector2 target_dir;
		public float player_collide_sq;
		public float old_rotation;
		public float timer;
		public float homing_power;
		public float homing_spin;
		public float push;
		public bool super;
		public float tail_fade;
		public Projectile(RGame g)
		{
			game=g;
		}
		/// <summary>
		/// blocked lowers particle counts, for example NORMAL gives 3 dots and no streaks instead
		/// of 5 and 2. The alive guard stops a second call from decrementing num_projectiles twice.
		/// </summary>
		public void Destroy(bool blocked)
		{
			if(alive)
			{
				// The projectile leaves its spatial cell before alive is cleared, matching the
				// AddToCell done in Create and CreateMine.
				RemoveFromCell();
				switch(type)
				{
				case ProjectileType.NORMAL:
				case ProjectileType.HOMING:
					game.particle_manager.CreateDotExplosion(position,(blocked==false)?5:3,0.25f,1.25f,color,color2,-0.3f,-0.25f,6,32);
					if(game.slow_frametime==false)
						game.particle_manager.CreateStreakExplosion(position,(blocked==false)?2:0,2f,3.5f,color,color2,-0.5f,-0.4f,Vector2.right*1.1f+Vector2.up*15,53);
					break;
				case ProjectileType.BLASTER:
					game.particle_manager.CreateSimple(position,0,color,color2,Vector2.one*15,0.4f,2,0.6f,34);
					game.particle_manager.CreateDotExplosion(position,(blocked==false)?6:4,0.25f,1.25f,color,color2,-0.3f,-0.25f,6,32);
					if(game.slow_frametime==false)
						game.particle_manager.CreateStreakExplosion(position,(blocked==false)?3:0,2.5f,4f,color,color2,-0.6f,-0.5f,Vector2.right*1.25f+Vector2.up*18,53);
					break;
				case ProjectileType.MINE:
					int ind=bounce_effect;
					// The larger two-layer flash is drawn only when ipowerful is above 1.
					if(game.game_manager.ipowerful>1)
					{
						game.particle_manager.CreateSimple(position,0,color,color2,Vector2.one*(mine_range[ind]*1.6f),0.5f,5.5f,1.3f,34);
						game.particle_manager.CreateSimple(position,0,game.C_orange4,game.C_orange5,Vector2.one*(mine_range[ind]*0.2f),mine_range[ind]*0.06f,5,1.25f,41);
					}
					else
					{
						game.particle_manager.CreateSimple(position,0,game.C_orange5,game.C_yellow5,Vector2.one*(mine_range[ind]*0.3f),mine_range[ind]*0.05f,5,1.25f,32);
					}
					game.particle_manager.CreateDotExplosion(position,15,1,mine_speed[ind]*1.3f,color,color2,-0.25f,-0.2f,9,32);
					game.particle_manager.CreateStreakExplosion(position,mine_particles[ind],mine_speed[ind],mine_speed[ind]*1.8f,color,color2,-0.6f,-0.4f,Vector2.right*1.25f+Vector2.up*25,53);
					// The blast scales with the mine table; at level 1 the ranges passed are 87.5
					// and 157.5.
					game.CreateExplosionSoft(position,mine_range[ind]*1.25f,mine_range[ind]*2.25f,150,3,true);
					game.audio.PlayCuePitchedVolume(43,game.rand_blend[9]*0.4f-0.2f,game.rand_blend[8]*0.2f+0.8f);
					break;
				case ProjectileType.BALLISTIC:
					if(game.slow_frametime==false)
					{
						game.particle_manager.CreateSimple(position,0,color,color2,Vector2.one*30,0.2f,3,1,34);
					}
					game.particle_manager.CreateSimple(position,0,color3,color2,Vector2.one*20,-0.2f,4,0.8f,42);
					game.particle_manager.CreateDotExplosion(position,5,0.25f,1.5f,color,color2,-0.3f,-0.2f,6,32);
					break;
				}
				alive=false;
				game.projectile_manager.num_projectiles--;
			}
		}
		/// <summary>
		/// Sets up a mine that drifts by the given movement vector instead of speed times
		/// direction; only the MINE case sets textures and timing.
		/// </summary>
		public void CreateMine(Vector2 pos, Vector2 move,int p_num, ProjectileType pt, Player p)
		{
			position=pos;
			target_dir=Vector2.zero;
			proj_num=p_num;
			entity_num=proj_num;
			entity_type=EntityType.PROJECTILE;
			direction=move;
			type=pt;
			alive=true;
			rot_spd=0;
			timer=0;
			deceleration=0;
			homing_power=0;
			super=false;
			push=1;
			bounce_effect=0;
			tail_fade=0;
			switch(type)
			{
			case ProjectileType.MINE:
				texture_index=33;
				texture_index2=12;
				size=25;
				color=game.C_yellow6;
				scale.x=scale.y=12;
				scale2.x=scale2.y=8;
				damage=0;
				color2=game.C_orange4;
				color3=game.C_orange6;
				// Normal play lasts 1+0.75 per mine level, e.g. 2.5 at level 2; chain mode gives
				// 999 and fixes the level at 1.
				timer=(game.chain_mode==false)?1+0.75f*p.upgrades[(int)UpType.MINES]:999;
				push=0;
				bounce_effect=(game.chain_mode==false)?p.upgrades[(int)UpType.MINES]:1;
				super=false;
				break;
			}
			movement.x=move.x;
			movement.y=move.y;
			// Registered in a cell before the first move so a later Destroy has a cell to leave.
			AddToCell();
			UpdateMotionSimple();
			// Unlike Create, a border hit here does not destroy the mine.
			CollideWithBorders(true);
		}
		public void Create(Vector2 pos,float rot, int p_num, ProjectileType pt, float spin, Player p)
		{
			position=pos;
			target_dir=Vector2.zero;
			proj_num=p_num;
			entity_num=proj_num;
			entity_type=EntityType.PROJECTILE;
			direction=game.AngleToVector(rot);
			type=pt;
			alive=true;
			rot_spd=0;
			timer=0;
			deceleration=0;
			homing_power=0;
			super=false;
			push=1;
			bounce_effect=0;
			tail_fade=0;
			switch(type)
			{
			case ProjectileType.NORMAL:
				texture_index=56;
				texture_index2=-1;
				// Speed comes from the RANGE level, e.g. 11*d_proj_move at level 0.
				speed=range_speed[p.upgrades[(int)UpType.RANGE]]*game.d_proj_move;
				rotation=rot;
				size=5;
				color=game.C_orange4;
				scale.x=6;
				scale.y=30;
				damage=10.1f;
				color2=game.C_orange6;
				color3=game.C_yellow5;
				// Lifetime is distance over speed, so at level 0 it is 9/(11*d_proj_move), and a
				// higher range level gives a longer lifetime.
				timer=range_timer[p.upgrades[(int)UpType.RANGE]]/speed;
				draw_vec1=new Vector2(0.3f,0.35f);
				draw_vec2=new Vector2(-0.035f,0);
				break;
			case ProjectileType.HOMING:
				texture_index=56;
				texture_index2=-1;
				speed=range_speed[p.upgrades[(int)UpType.RANGE]]*game.d_proj_move;
				rotation=rot;
				size=5;
				color=game.C_orange4;
				scale.x=6;
				scale.y=30;
				damage=10.1f;
				color2=game.C_orange6;
				color3=game.C_yellow5;
				draw_vec1=new Vector2(0.3f,0.40f);
				draw_vec2=new Vector2(-0.035f,0);
				timer=range_timer[p.upgrades[(int)UpType.RANGE]]/speed;
				// max_speed and min_speed bound the speed of homing shots between 75% and 100% of
				// their start speed.
				max_speed=speed;
				min_speed=speed*0.75f;
				// Steering grows with upgrades[(int)UpType.HOMING], e.g. 0.06 at level 2.
				homing_power=0.015f+0.0225f*p.upgrades[(int)UpType.HOMING];
				homing_spin=0.125f*spin;
				break;
			case ProjectileType.BLASTER:
				texture_index=41;
				texture_index2=-1;
				speed=16*game.d_proj_move;
				rotation=rot;
				size=10;
				color=game.C_yellow5;
				scale.x=5;
				scale.y=25;
				damage=(game.chain_mode==false)?15.15f:3.03f;
				color2=game.C_yellow7;
				color3=game.C_yellow8;
				// Both branches give 3, so chain mode does not change push.
				push=(game.chain_mode==false)?3:3;
				draw_vec1=new Vector2(0.4f,0.4f);
				draw_vec2=new Vector2(-0.03f,0);
				// BLASTER sets no timer, so nothing in this class times it out; it ends on a
				// border hit or an outside Destroy call.
				break;
			case ProjectileType.BALLISTIC:
				texture_index=54;
				texture_index2=-1;
				speed=15*game.d_proj_move;
				rotation=rot;
				size=10;
				color=game.C_red5;
				scale.x=5.5f;
				scale.y=35;
				damage=20.2f;
				color2=game.C_orange5;
				color3=game.C_yellow5;
				timer=15/speed;
				push=2;
				draw_vec1=new Vector2(0.65f,0.6f);
				draw_vec2=new Vector2(-0.045f,0);
				super=true;
				// BALLISTIC alone gets bounce; in Update it survives border contact and is ended
				// only by its 15/speed timer.
				bounce=1;
				break;
			}
			// The second layer is half as wide and twice as long, e.g. 6x30 becomes 3x60 for
			// NORMAL.
			scale2.x=scale.x*0.5f;
			scale2.y=scale.y*2;
			// Trail offsets are stored as fractions and become pixel sizes of atlas sprite 53
			// here.
			draw_vec1.x*=game.atlas_sprite_size_b[53].x;
			draw_vec1.y*=game.atlas_sprite_size_b[53].y;
			draw_vec2.x*=game.atlas_sprite_size_b[53].x;
			draw_vec2.y*=game.atlas_sprite_size_b[53].y;
			old_rotation=rotation;
			movement.x=speed*direction.x;
			movement.y=speed*direction.y;
			AddToCell();
			UpdateMotionSimple();
			CollideWithBordersDie();
		}
		public void Update()
		{
			switch(type)
			{
			case ProjectileType.HOMING:
				if(game.game_manager.ipowerful>1)
				{
					game.particle_manager.CreateTrail(position,rotation,draw_vec1,draw_vec2,color,7,53);
				}
				old_rotation=rotation;
				// Steering strength is homing_power times max_speed, and the look-ahead is six
				// frames of travel ahead of the shot.
				SeekEnemyTarget(homing_power*max_speed,speed*6);
				UpdateMotionComplex();
				CollideWithBordersDie();
				// Rises by FRAMETIME_RATIO*0.2 per update up to 1, so at ratio 1 the tail is full
				// after 5 updates.
				tail_fade=Mathf.Min(1,tail_fade+RGame.FRAMETIME_RATIO*0.2f);
				timer-=RGame.FRAMETIME;
				if(timer<=0)
				{
					Destroy(false);
				}
				break;
			case ProjectileType.BLASTER:
				if(game.game_manager.ipowerful>1)
				{
					game.particle_manager.CreateTrail(position,rotation,draw_vec1,draw_vec2,color,7,53);
				}
				UpdateMotionSimple();
				CollideWithBordersDie();
				tail_fade=Mathf.Min(1,tail_fade+RGame.FRAMETIME_RATIO*0.2f);
				break;
			case ProjectileType.NORMAL:
				if(game.game_manager.ipowerful>1)
				{
					game.particle_manager.CreateTrail(position,rotation,draw_vec1,draw_vec2,color,9,53);
				}
				UpdateMotionSimple();
				CollideWithBordersDie();
				tail_fade=Mathf.Min(1,tail_fade+RGame.FRAMETIME_RATIO*0.2f);
				timer-=RGame.FRAMETIME;
				if(timer<=0)
				{
					Destroy(false);
				}
				break;
			case ProjectileType.MINE:
				UpdateMotionSimple();
				CollideWithBorders(true);
				// Friction multiplies movement by 1-1.5*FRAMETIME each update, so the mine slows
				// toward rest.
				movement*=(1-RGame.FRAMETIME*1.5f);
				if(game.frame_counter_3==game.frame_counter_4)
				{
					game.particle_manager.CreateSimple(position,0,game.C_orange4,game.C_orange5,Vector2.one*10,0.6f,1.6f,0.6f,52);
				}
				rotation=(rotation+RGame.FRAMETIME*2)%RGame.DEGREES_360;
				timer-=RGame.FRAMETIME;
				if(timer<=0)
				{
					Destroy(false);
				}
				break;
			case ProjectileType.BALLISTIC:
				if(game.game_manager.ipowerful>1&&game.frame_counter_2==0)
				{
					game.particle_manager.CreateTrail(position,rotation,draw_vec1,draw_vec2,color,5,56);
				}
				UpdateMotionSimple();
				tail_fade=Mathf.Min(1,tail_fade+RGame.FRAMETIME_RATIO*0.2f);
				// On a bounce, rotation and direction are rebuilt from the reflected movement, and
				// the tail restarts from zero.
				if(CollideWithBorders(true))
				{
					rotation=game.VectorToAngle(movement)+RGame.DEGREES_180;
					old_rotation=rotation;
					direction.x=movement.x/speed;
					direction.y=movement.y/speed;
					tail_fade=0;
				}
				timer-=RGame.FRAMETIME;
				if(timer<=0)
				{
					Destroy(false);
				}
				break;
			}
		}
		/// <summary>
		/// Returns true while steering toward an enemy; with no target, a vector at rotation plus
		/// homing_spin is added so the shot curves instead.
		/// </summary>
		public bool SeekEnemyTarget(float strength, float offset)
		{
			// Projectiles split by even or odd proj_num, so each one searches on alternate frames
			// and the cost is spread out.
			if(proj_num%2==game.frame_counter_2)
			{
				Vector2 pos=position;
				pos.x+=direction.x*offset;
				pos.y+=direction.y*offset;
				// Looks within range 800 from a point ahead of the projectile rather than from its
				// position.
				target_dir=game.enemy_manager.FindClosestEnemyVecRange(pos,800);
			}
			if(target_dir!=Vector2.zero)
			{
				AddMotion(target_dir*strength);
				// Sprite rotation follows the new movement, offset by 180 degrees.
				rotation=game.VectorToAngle(movement)+RGame.DEGREES_180;
				return true;
			}
			else
			{
				AddMotion(game.AngleToVector(rotation+homing_spin));
				rotation=game.VectorToAngle(movement)+RGame.DEGREES_180;
			}
			return false;
		}
		public void AddRotation(float r)
		{
			// A negative sum stays negative after the wrap, because C# % keeps the sign of the
			// dividend.
			rotation=(rotation+r)%RGame.DEGREES_360;
		}
		public void CollideWithPlayer()
		{
			// Uses the same alternate-frame split as homing; the first live player found within
			// range is damaged and the projectile is destroyed.
			if(proj_num%2==game.frame_counter_2)
			{
				for(int i=0;i<game.player_manager.num_players;i++)
				{
					if(game.player_manager.player[i].alive)
					{
						Vector2 vec;
						vec=position-game.player_manager.player[i].position;
						if(vec.SqrMagnitude()<player_collide_sq)
						{
							game.player_manager.player[i].ApplyDamage();
							Destroy(false);
							return;
						}
					}
				}
			}
		}
		public void CollideWithBordersDie()
		{
			if(CollideWithBorders(true))
			{
				Destroy(false);
			}
		}
		/// <summary>
		/// Same as CollideWithBordersDie but passes false to CollideWithBorders.
		/// </summary>
		public void CollideWithBordersDieNoCells()
		{
			if(CollideWithBorders(false))
			{
				Destroy(false);
			}
		}
	}
}
