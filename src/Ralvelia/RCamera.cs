using UnityEngine;

namespace Ralvelia {
	/// <summary>
	/// The game's view: it rests on focus outside play and follows the ship in play, within
	/// center +- range and the arena, and shakes on top of that.
	/// </summary>
	public class RCamera {
		public Vector2 focus;
		public Vector2 position;
		public Vector2 target;
		public Vector2 center;
		public Vector2 range;
		public Vector2 top_left;
		public Vector2 bottom_right;
		public float follow;
		public float zoom = 1.0f;
		// Shake size in units at full strength, indexed by CameraShakeType.
		public float[] shake_size = { 8.0f, 14.0f, 6.0f, 8.0f, 12.0f, 20.0f };
		public float shake;
		public float shake_held;
		public RGame game;

		public RCamera(RGame g) {
			game = g;
		}

		public void InitializeCamera(Vector2 c, Vector2 r, Vector2 tl, Vector2 br, float f) {
			center = c;
			range = r;
			top_left = tl;
			bottom_right = br;
			follow = f;
			position = target = focus = c;
		}

		/// <summary>
		/// A sustained shake is called every frame and held at its strength for that frame; an
		/// impulse decays from the strongest one given.
		/// </summary>
		public void PlayShake(CameraShakeType type, float strength, bool sustained) {
			float amount = Mathf.Clamp01(strength) * shake_size[(int)type];
			if (sustained) {
				shake_held = Mathf.Max(shake_held, amount);
			} else {
				shake = Mathf.Max(shake, amount);
			}
		}

		public void Update() {
			if (game.game_state != GameState.GS_GAMEPLAY) {
				target = focus;
			} else if (game.player_manager.player[0].alive) {
				target = game.player_manager.GetCenter();
			}
			target.x = Mathf.Clamp(Mathf.Clamp(target.x, center.x - range.x, center.x + range.x), top_left.x, bottom_right.x);
			target.y = Mathf.Clamp(Mathf.Clamp(target.y, center.y - range.y, center.y + range.y), top_left.y, bottom_right.y);
			position += (target - position) * Mathf.Min(1.0f, follow * RGame.FRAMETIME_RATIO);

			Vector2 view = position + game.RandomUnitVector() * (shake + shake_held);
			shake = Mathf.Max(0.0f, shake - shake * 0.1f * RGame.FRAMETIME_RATIO - 0.05f);
			shake_held = 0.0f;

			game.game_manager.camera_script.UpdateCamera(view, zoom);
			game.audio.UpdateCamera(view);
		}
	}
}
