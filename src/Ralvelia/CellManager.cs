using UnityEngine;

namespace Ralvelia {
	/// <summary>
	/// One square of the grid: the enemies and projectiles in it, by type and pool number.
	/// </summary>
	public class Cell {
		public static int MAX_OBJECTS = 64;
		public byte fade;
		public int num_objs;
		public EntityType[] object_types = new EntityType[MAX_OBJECTS];
		public int[] object_nums = new int[MAX_OBJECTS];
	}

	/// <summary>
	/// A grid of CELL_SIZE squares over ARENA_MAX_WIDTH x ARENA_MAX_HEIGHT around ARENA_CENTER,
	/// so collision checks only look at a cell and its eight neighbours (cell_offset).
	/// </summary>
	public class CellManager {
		public const float CELL_SIZE = 50.0f;
		public int cells_x;
		public int cells_y;
		public Cell[] cells;
		public int[] cell_offset;
		public RGame game;

		public CellManager(RGame g) {
			game = g;
			cells_x = (int)(RGame.ARENA_MAX_WIDTH / CELL_SIZE);
			cells_y = (int)(RGame.ARENA_MAX_HEIGHT / CELL_SIZE);
			cells = new Cell[cells_x * cells_y];
			for (int i = 0; i < cells.Length; i++) {
				cells[i] = new Cell();
			}
			cell_offset = new int[9] { 0, -1, 1, -cells_x, cells_x, -cells_x - 1, -cells_x + 1, cells_x - 1, cells_x + 1 };
		}

		/// <summary>
		/// Positions past the grid's edge row go to the nearest cell that has all eight neighbours.
		/// </summary>
		public int GetCellFromPosition(Vector2 pos) {
			int x = (int)Mathf.Clamp((pos.x - RGame.ARENA_CENTER.x + RGame.ARENA_MAX_WIDTH * 0.5f) / CELL_SIZE, 1, cells_x - 2);
			int y = (int)Mathf.Clamp((pos.y - RGame.ARENA_CENTER.y + RGame.ARENA_MAX_HEIGHT * 0.5f) / CELL_SIZE, 1, cells_y - 2);
			return y * cells_x + x;
		}

		/// <summary>
		/// A full cell takes nothing more.
		/// </summary>
		public void AddEntity(int cell, int num, EntityType type) {
			Cell c = cells[cell];
			if (c.num_objs < Cell.MAX_OBJECTS) {
				c.object_types[c.num_objs] = type;
				c.object_nums[c.num_objs] = num;
				c.num_objs++;
			}
		}

		/// <summary>
		/// The last entry moves into the freed place and is left standing at its old one too, so a
		/// walk over the cell that read num_objs before the removal still meets it.
		/// </summary>
		public void RemoveEntity(int cell, int num, EntityType type) {
			Cell c = cells[cell];
			for (int i = 0; i < c.num_objs; i++) {
				if (c.object_nums[i] == num && c.object_types[i] == type) {
					c.num_objs--;
					c.object_types[i] = c.object_types[c.num_objs];
					c.object_nums[i] = c.object_nums[c.num_objs];
					return;
				}
			}
		}

		public void ResetCells() {
			for (int i = 0; i < cells.Length; i++) {
				cells[i].num_objs = 0;
				cells[i].fade = 0;
			}
		}
	}
}
