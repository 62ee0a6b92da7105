/*
 * Turns up to four screen touches each frame into stick vectors and button states for the game.
 * Each touch is projected through the overlay camera onto the game's box collider, and the hit
 * point is written to game.mouse_position with Y negated. It is then sorted into one of three
 * slots: the strip above STICK_LIMIT_TOP, the left half or the right half. While game.mouse_locked
 * is set, a slot's first frame decides whether it holds a button or drives a stick, and that
 * choice lasts until the touch lifts. Update must run once per frame before the outputs or
 * PushedSelect are read.
 */
using UnityEngine;

namespace Ralvelia {
	public class InputManager {
		public const int NUM_GAME_BUTTONS = 2;

		/// <summary>
		/// Counts the consecutive frames each touch index has been present; it resets to 0 when
		/// that index is absent.
		/// </summary>
		public int[] mouse_frames = new int[4];
		public Vector2 raw_touch_pos;
		public Vector2[] touch_pos = new Vector2[3];
		public int[] touch_frames = new int[3];
		public bool[] touch_used = new bool[3];

		public int[] touch_button = new int[3] { -1, -1, -1 };   //-1=none; number = button being pushed
		public int count_select;
		public bool select_up;
		public bool left_stick_on;
		public bool right_stick_on;
		public Vector2 left_stick_center = new Vector2(270, 560);
		public Vector2 right_stick_center = new Vector2(1010, 560);
		/// <summary>
		/// In dynamic mode this is the anchor set where a stick touch begins; aim is measured from
		/// it.
		/// </summary>
		public Vector2 left_stick_down = RGame.SCREEN_CENTER;
		public Vector2 right_stick_down = RGame.SCREEN_CENTER;
		public Vector2 left_stick_aim = Vector2.zero;
		public Vector2 right_stick_aim = Vector2.zero;
		/// <summary>
		/// Unlike the aim fields, the raw vectors are not capped at length 1.
		/// </summary>
		public Vector2 left_stick_raw = Vector2.zero;
		public Vector2 right_stick_raw = Vector2.zero;

		public int ls_sensitivity = 2;
		public int rs_sensitivity = 3;
		/// <summary>
		/// The buffer fields index aim_buffer_max; with the defaults the left stick uses 1.45 and
		/// the right stick 1.1.
		/// </summary>
		public int ls_buffer = 1;
		public int rs_buffer;
		public float[] aim_buffer_max = new float[4] { 1.1f, 1.45f, 2f, 3f };
		public float stick_deadzone = 1;
		public float stick_range = 100;

		/// <summary>
		/// When set, the stick anchor is placed where the finger lands instead of at the fixed
		/// centers.
		/// </summary>
		public bool dynamic_controls;
		public bool flip_controls;

		private RGame game;

		// output
		public bool left_stick_was_on;
		public bool right_stick_was_on;
		public Vector2[] button_pos = new Vector2[NUM_GAME_BUTTONS];
		public float[] button_size = new float[NUM_GAME_BUTTONS];
		public bool[] button_touch = new bool[NUM_GAME_BUTTONS];
		public bool[] button_on = new bool[NUM_GAME_BUTTONS];
		

		public InputManager(RGame g) {
			game = g;

			// BUTTONS //
			button_pos[0] = new Vector2(640, 360 - game.TOP_OFFSET + 30);  // pause
			button_size[0] = 60;
			button_pos[1] = new Vector2(825, 360 + game.TOP_OFFSET - 80);  // big button
			button_size[1] = 75;

			// Tablets get a shorter stick range, so the same finger travel gives more deflection.
			if (UnityManager.tablet) {
				stick_range = 65;
				button_size[1] = 60;
				button_pos[1].x += 30; // more to the right
				button_pos[1].y += 15; // lower
				game.draw_stick_size = 60;
				game.draw_nub_size = 30;
			}

			if (UnityManager.ipad) {
				game.STICK_LIMIT_BOTTOM += 80;
				game.STICK_LIMIT_LEFT -= 50;
				game.STICK_LIMIT_RIGHT += 50;
				left_stick_center.x -= 30;
				left_stick_center.y += 60;
				right_stick_center.x += 30;
				right_stick_center.y += 60;
			}
			if (UnityManager.iphone5) {
				button_pos[1].x += 60;
				game.STICK_LIMIT_LEFT -= 80;
				game.STICK_LIMIT_RIGHT += 80;
				left_stick_center.x -= 60;
				right_stick_center.x += 60;
			}
		}

		public void Update() {
			
			// The previous frame's state is kept before clearing, so callers can detect a stick
			// being pressed or released.
			left_stick_was_on = left_stick_on;
			right_stick_was_on = right_stick_on;

			left_stick_on = false;
			right_stick_on = false;

			for (int i = 0; i < NUM_GAME_BUTTONS; i++) {
				button_touch[i] = false;
				button_on[i] = false;
			}

			for (int i = 0; i < 3; i++) {
				touch_used[i] = false;
			}

            Touch touch;

			// Touches run over four indices, but there are only three slots; a touch in a zone
			// whose slot is already filled is dropped.
			for (int i = 0; i < 4; i++) {
				if (Input.touchCount > i) {
					mouse_frames[i]++;
                    touch = Input.GetTouch(i);
                    raw_touch_pos = touch.position;
                    // On a raycast miss, mouse_position keeps its previous value for that index.
                    if (game.game_manager.box.Raycast(game.game_manager.overlay_camera.ScreenPointToRay(raw_touch_pos), out game.raycast_hit, Mathf.Infinity)) {
						game.mouse_position[i].x = game.raycast_hit.point.x;
						game.mouse_position[i].y = -game.raycast_hit.point.y;
					}
					// assign touches //
					if (game.mouse_position[i].y < game.STICK_LIMIT_TOP) {
						if (!touch_used[2]) {
							touch_pos[2] = game.mouse_position[i];
							touch_used[2] = true;
						}
					} else if (game.mouse_position[i].x < RGame.SCREEN_CENTER.x) {
						if (!touch_used[1]) {
							touch_pos[1] = game.mouse_position[i];
							touch_used[1] = true;
						}
					} else {
						if (!touch_used[0]) {
							touch_pos[0] = game.mouse_position[i];
							touch_used[0] = true;
						}
					}
				} else {
					mouse_frames[i] = 0;
					game.mouse_position[i] = Vector2.zero;
				}
			}

			if (game.mouse_locked) {
				for (int i = 0; i < 3; i++) {
					if (touch_used[i]) {
						touch_frames[i]++;
						// A touch is hit-tested against buttons only on its first frame; if
						// buttons overlap, the last one found is stored in touch_button.
						if (touch_frames[i] == 1) {
							for (int j = 0; j < NUM_GAME_BUTTONS; j++) {
								if (InsideButton(j, touch_pos[i])) {
									button_touch[j] = true;
									button_on[j] = true;
									touch_button[i] = j;
								}
							}
							if (touch_button[i] < 0) {
								if (i == 0) {
									if (dynamic_controls) {
										// The anchor is clamped into the right-hand region, x from
										// 740 to STICK_LIMIT_RIGHT.
										right_stick_down = StickLimit(touch_pos[i], 740, game.STICK_LIMIT_RIGHT, game.STICK_LIMIT_TOP, game.STICK_LIMIT_BOTTOM);
										right_stick_aim = touch_pos[i] - right_stick_down;
									} else {
										right_stick_aim = touch_pos[i] - right_stick_center;
									}
									// The aim is scaled by min(1, sensitivity*distance/range).
									// With range 100 and sensitivity 3, a 20-unit drag gives aim
									// and raw of 0.6, and a 50-unit drag gives aim 1 but raw 1.5.
									float magnitude = right_stick_aim.magnitude;
									right_stick_aim.Normalize();
									right_stick_raw = right_stick_aim;
									right_stick_aim *= Mathf.Min(1f, rs_sensitivity * magnitude / stick_range);
									right_stick_raw *= rs_sensitivity * magnitude / stick_range;
									// This makes the anchor trail the finger. With rs_buffer 0 the
									// limit is 110; a finger 150 away pulls the anchor 40 closer,
									// because with the default sensitivity the aim is unit length
									// here.
									if (dynamic_controls && magnitude > aim_buffer_max[rs_buffer] * stick_range) {
										right_stick_down = touch_pos[i] - right_stick_aim * aim_buffer_max[rs_buffer] * stick_range;
									}
									right_stick_on = true;
								} else if (i == 1) {
									if (dynamic_controls) {
										left_stick_down = StickLimit(touch_pos[i], game.STICK_LIMIT_LEFT, 540, game.STICK_LIMIT_TOP, game.STICK_LIMIT_BOTTOM);
										left_stick_aim = touch_pos[i] - left_stick_down;
									} else {
										left_stick_aim = touch_pos[i] - left_stick_center;
									}
									float magnitude = left_stick_aim.magnitude;
									left_stick_aim.Normalize();
									left_stick_raw = left_stick_aim;
									left_stick_aim *= Mathf.Min(1f, ls_sensitivity * magnitude / stick_range);
									left_stick_raw *= ls_sensitivity * magnitude / stick_range;
									if (dynamic_controls && magnitude > aim_buffer_max[ls_buffer] * stick_range) {
										left_stick_down = touch_pos[i] - left_stick_aim * aim_buffer_max[ls_buffer] * stick_range;
									}
									left_stick_on = true;
								}
							}
						} else {
							// Later frames reuse the anchor set on the first frame, and it is not
							// clamped again.
							if (touch_button[i] < 0) {
								if (i == 0) {
									if (dynamic_controls) {
										right_stick_aim = touch_pos[i] - right_stick_down;
									} else {
										right_stick_aim = touch_pos[i] - right_stick_center;
									}
									float magnitude = right_stick_aim.magnitude;
									right_stick_aim.Normalize();
									right_stick_raw = right_stick_aim;
									right_stick_aim *= Mathf.Min(1f, rs_sensitivity * magnitude / stick_range);
									right_stick_raw *= rs_sensitivity * magnitude / stick_range;
									if (dynamic_controls && magnitude > aim_buffer_max[rs_buffer] * stick_range) {
										right_stick_down = touch_pos[i] - right_stick_aim * aim_buffer_max[rs_buffer] * stick_range;
									}
									right_stick_on = true;
								} else if (i == 1) {
									if (dynamic_controls) {
										left_stick_aim = touch_pos[i] - left_stick_down;
									} else {
										left_stick_aim = touch_pos[i] - left_stick_center;
									}
									float magnitude = left_stick_aim.magnitude;
									left_stick_aim.Normalize();
									left_stick_raw = left_stick_aim;
									left_stick_aim *= Mathf.Min(1f, ls_sensitivity * magnitude / stick_range);
									left_stick_raw *= ls_sensitivity * magnitude / stick_range;
									if (dynamic_controls && magnitude > aim_buffer_max[ls_buffer] * stick_range) {
										left_stick_down = touch_pos[i] - left_stick_aim * aim_buffer_max[ls_buffer] * stick_range;
									}
									left_stick_on = true;
								}
							} else {
								// A touch that began on a button keeps that button on until it
								// lifts, even if it slides off.
								button_on[touch_button[i]] = true;
							}
						}
					} else {
						// A slot with no touch frees its button binding, so its next touch is
						// hit-tested again.
						touch_frames[i] = 0;
						touch_button[i] = -1;
					}
				}
			}

			// button_touch is true only on a press's first frame, so the flash starts once per
			// tap.
			if (button_touch[1]) {
				game.button_flash = 1;
			}

			if (game.mouse_locked) {
				// Only the aim is zeroed here; the raw vectors keep their last values.
				if (!left_stick_on) {
					left_stick_aim = Vector2.zero;
				}
				if (!right_stick_on) {
					right_stick_aim = Vector2.zero;
				}
			}

			// this is here to allow for selection by tap, not push, on tablets
			select_up = false;
            // select_up becomes true only on the single frame when all touches lift after at least
            // one frame of contact.
            if (Input.touchCount > 0)
            {
                count_select++;
            } else {
				if (count_select > 0) {
					select_up = true;
				}
				count_select = 0;
			}


			// ACHIEVEMENTS TESTING //
			if (Application.isEditor) {
				if (Input.GetKeyDown(KeyCode.A)) {
					game.NewAchievement(game.achievements.achieve_names[0], 0);
					game.NewAchievement(game.achievements.achieve_names[1], 1);
					game.NewAchievement(game.achievements.achieve_names[2], 2);
					game.NewAchievement(game.achievements.achieve_names[3], 3);
				}
			}
		}

		public bool PushedSelect(int back_selection = -1) {
			// this function is to allow simpler selection for menus.  Desktops can still push the select button, but tablets can just tap.
			if (select_up) {
				return true;
			} 
			// Escape counts as select only when a back option is given. It is written to both menu
			// selections so the caller acts on it.
			if (Input.GetKeyDown(KeyCode.Escape) && back_selection > -1) {
				game.menu_selection = back_selection;
				game.menu_selection2 = back_selection;
				return true;
			}
			return false;
		}

		public bool InsideButton(int num, Vector2 pos) {
			// Squared distance is compared with squared radius, so no square root is needed. With
			// the pause button's radius of 60, a touch 59 units away is inside.
			if ((pos - button_pos[num]).sqrMagnitude < button_size[num] * button_size[num]) {
				return true;
			}
			return false;
		}

		public Vector2 StickLimit(Vector2 v, float left, float right, float top, float bottom) {
			v.x = Mathf.Clamp(v.x, left, right);
			v.y = Mathf.Clamp(v.y, top, bottom);
			return v;
		}
	}
}
