/*
 * Keeps a fixed pool of MAX_ITEMS Item objects, created once and reused through their alive flag.
 * next_item names the slot the next CreateItem fills, and FindNextItem moves it after each
 * creation, while num_items counts the pool's use. Update drives only the live items.
 */
using UnityEngine;

namespace Ralvelia {
	public class ItemManager {
		public static int MAX_ITEMS = 20;
		public int num_items;
		public int next_item;
		public Item[] item;
		public RGame game;

		public ItemManager(RGame g) {
			game = g;
			item = new Item[MAX_ITEMS];
			for (int i = 0; i < MAX_ITEMS; i++) {
				item[i] = new Item(game);
			}
		}

		public void DestroyAll() {
			for (int i = 0; i < MAX_ITEMS; i++) {
				if (item[i].alive) {
					// Each live item runs its own Destroy with -1, while DestroyAllClear only
					// drops the alive flags.
					item[i].Destroy(-1);
				}
			}
			num_items = 0;
		}

		public void DestroyAllClear() {
			for (int i = 0; i < MAX_ITEMS; i++) {
				item[i].alive = false;
			}
			num_items = 0;
		}

		public void DestroyType(ItemType it, int p) {
			for (int i = 0; i < MAX_ITEMS; i++) {
				if (item[i].alive && item[i].type == it) {
					item[i].Destroy(p);
				}
			}
		}

		/// <summary>
		/// Fills a free slot; only when the pool is full is the slot next_item names overwritten.
		/// </summary>
		public int CreateItem(Vector2 pos, ItemType pt) {
			// An item destroyed since the pool was full leaves a free slot for next_item to find.
			if (item[next_item].alive) FindNextItem();
			item[next_item].Create(pos, next_item, pt);
			num_items++;
			int output = next_item;
			FindNextItem();
			return output;
		}

		public void FindNextItem() {
			if (num_items < MAX_ITEMS) {
				for (int i = 0; i < MAX_ITEMS; i++) {
					// The scan runs circularly from next_item; from slot 18 it checks 18, 19, 0, 1
					// and so on.
					if (!item[(next_item + i) % MAX_ITEMS].alive) {
						next_item = (next_item + i) % MAX_ITEMS;
						break;
					}
				}
			} else {
				// When full, the pointer simply advances, so the next creation overwrites the slot
				// after the last one filled. num_items drops so the next call scans again.
				next_item = (next_item + 1) % MAX_ITEMS;
				num_items--;
			}
		}

		public void Update() {
			for (int i = 0; i < MAX_ITEMS; i++) {
				if (item[i].alive) {
					item[i].Update();
					item[i].CollideWithPlayers();
					// Border collision is checked only for items that are moving.
					if (item[i].speed > 0.001f) {
						item[i].CollideWithBorders(false);
					}
				}
			}
		}

		/// <summary>
		/// Returns 1 or 0 for whether any live item of that type exists, not how many.
		/// </summary>
		public int CurrentPowerups(ItemType it) {
			for (int i = 0; i < MAX_ITEMS; i++) {
				if (item[i].alive && item[i].type == it) {
					return 1;
				}
			}
			return 0;
		}
	}
}
