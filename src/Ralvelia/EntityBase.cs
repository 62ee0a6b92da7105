/*
 * Shared movement and arena-collision logic for game entities, keeping each live entity registered
 * in the game's spatial cell grid as it moves. The game reference must be set before Create,
 * because Create registers the entity with the cell manager. Each frame, one of the UpdateMotion
 * variants moves the entity, mostly scaled by the frame-time ratio, and moves it to a new cell
 * when its position crosses into one. CollideWithBorders clamps the entity inside the arena edges
 * and reflects its movement.
 */
namespace Ralvelia {
	using UnityEngine;

	public class EntityBase {
		public float deceleration = 0.01f;
		/// <summary>
		/// A value of zero or below turns off the speed cap in UpdateMotionComplex.
		/// </summary>
		public float max_speed = -1.0f;
		/// <summary>
		/// Used as bounce*2-1, floored at zero, so values at or below 0.5 stop motion at a wall,
		/// while 0.55 keeps 10% of the speed.
		/// </summary>
		public float bounce = 0.55f;

		/// <summary>
		/// Set by CollideWithBorders to the normal of the last wall hit; in a corner the vertical
		/// normal overwrites the horizontal one.
		/// </summary>
		public Vector2 collide_normal = Vector2.zero;
		public Vector2 position;
		public int cell;
		public EntityType entity_type;
		public int entity_num;
		public Vector2 direction;
		public float speed;
		public Vector2 movement;
		public float rotation;
		public float min_speed;
		public float size;
		public bool alive;
		public RGame game;
		public EntityBase() {
			alive = false;
		}

		public virtual void Create (Vector2 pos, Vector2 dir, float spd, float rot, float sz) {
			position.x = pos.x;
			position.y = pos.y;
			direction.x = dir.x;
			direction.y = dir.y;
			// Cell lookup uses position, so position must be assigned before this call.
			AddToCell();
			speed = spd;
			movement = speed * direction;
			rotation = rot;
			size = sz;
			alive = true;
		}

		public void AddToCell() {
			cell = game.cell_manager.GetCellFromPosition(position);
			game.cell_manager.AddEntity(cell, entity_num, entity_type);
		}

		public void RemoveFromCell() {
			game.cell_manager.RemoveEntity(cell, entity_num, entity_type);
		}

		public void AddMotion(Vector2 motion) {
			movement.x += motion.x * RGame.FRAMETIME_RATIO;
			movement.y += motion.y * RGame.FRAMETIME_RATIO;
		}

		/// <summary>
		/// Unlike AddMotion, the motion is not scaled by the frame-time ratio.
		/// </summary>
		public void AddMotionOnce(Vector2 motion) {
			movement.x += motion.x;
			movement.y += motion.y;
		}

		public void AddMotionUpdate(Vector2 motion) {
			movement.x += motion.x;
			movement.y += motion.y;
			speed = movement.magnitude;

			if (speed > 0.0f) {
				direction.x = movement.x / speed;
				direction.y = movement.y / speed;
			}
		}

		public void UpdateMotionComplex() {
			speed = movement.magnitude;

			// A NaN movement is reset to rest so it cannot spread into direction and position.
			if (float.IsNaN(speed)) {
				movement = Vector2.zero;
				speed = 0.0f;
			}

			direction = movement;

			if (speed > 0.0f) {
				direction.x = movement.x / speed;
				direction.y = movement.y / speed;
			}
			else {
				direction.x = 0.0f;
				direction.y = 0.0f;
			}

			// Example: deceleration 0.01 with a ratio of 1 keeps 99% of the speed each update.
			speed *= 1.0f - deceleration * RGame.FRAMETIME_RATIO;

			if (max_speed > 0.0f) {
				if (speed > max_speed) {
					speed = max_speed;
				}
			}

			// This runs after the cap, so min_speed wins if it is larger than max_speed.
			if (speed < min_speed) {
				speed = min_speed;
			}

			movement.x = direction.x * speed;
			movement.y = direction.y * speed;

			position.x += movement.x * RGame.FRAMETIME_RATIO;
			position.y += movement.y * RGame.FRAMETIME_RATIO;

			if (alive) {
				UpdateCells();
			}
		}

		public void UpdateMotionSimple() {
			position.x += movement.x * RGame.FRAMETIME_RATIO;
			position.y += movement.y * RGame.FRAMETIME_RATIO;

			if (alive) {
				UpdateCells();
			}
		}

		/// <summary>
		/// Moves by one full step per call, without frame-time scaling, and leaves the cell record
		/// unchanged.
		/// </summary>
		public void UpdateMotionSimpleNoCells() {
			movement.x = direction.x * speed;
			movement.y = direction.y * speed;
			position.x += movement.x;
			position.y += movement.y;
		}

		public void UpdateCells() {
			// Only enemies and projectiles change cells; other types keep the cell set by
			// AddToCell.
			if (entity_type == EntityType.ENEMY || entity_type == EntityType.PROJECTILE) {
				int cell_num = game.cell_manager.GetCellFromPosition(position);

				if (cell_num != cell) {
					game.cell_manager.RemoveEntity(cell, entity_num, entity_type);
					game.cell_manager.AddEntity(cell_num, entity_num, entity_type);
					
					cell = cell_num;
				}
			}
		}

		public bool CollideWithBorders(bool update_cells) {
			bool collided = false;
			bool border = false;
			bool set = false;
			float tmp = 0.0f;

			if (position.x < game.arena_left + size) {
				border = true;
				set = true;
				// Places the entity 0.25 units inside the edge so it does not hit the border again
				// on the next frame.
				tmp = game.arena_left + size + 0.25f;
				collide_normal = Vector2.right;
			}
			else if (position.x > game.arena_right - size) {
				border = true;
				set = true;
				tmp = game.arena_right - size - 0.25f;
				collide_normal = -Vector2.right;
			}

			if (set) {
				// Example: movement.x of 4 with bounce 0.55 becomes -0.4.
				movement.x *= -1.0f * Mathf.Max(0.0f, bounce * 2.0f - 1.0f);
				position.x = tmp;
			}

			collided = border;

			border = false;
			set = false;

			// arena_top is treated as the lower y bound and arena_bottom as the upper one.
			if (position.y < game.arena_top + size) {
				border = true;
				set = true;
				tmp = game.arena_top + size + 0.25f;
				collide_normal = Vector2.up;
			}
			else if (position.y > game.arena_bottom - size) {
				border = true;
				set = true;
				tmp = game.arena_bottom - size - 0.25f;
				collide_normal = -Vector2.up;
			}
			
			if (set) {
				movement.y *= -1.0f * Mathf.Max(0.0f, bounce * 2.0f - 1.0f);
				position.y = tmp;
			}

			// A wall hit on either axis counts as a collision.
			if (border) collided = true;

			if (collided) {
				if (update_cells) UpdateCells();
			}

			return collided;
		}
	}
}
