namespace Ralvelia {
	/// <summary>
	/// The twenty achievements: what each counts, its goal and whether it is complete. Values go on
	/// counting after completion; achieve_value[1] is the play time in seconds.
	/// </summary>
	public class Achievements {
		public const int NUM_ACHIEVEMENTS = 20;
		public long[] achieve_value;
		public long[] achieve_goal;
		public bool[] achieve_complete;
		public string[] achieve_names;
		public bool[] variety_challenge_score;
		public RGame game;

		public Achievements(RGame g) {
			game = g;
			achieve_value = new long[NUM_ACHIEVEMENTS];
			achieve_complete = new bool[NUM_ACHIEVEMENTS];
			variety_challenge_score = new bool[RGame.CHALLENGES];
			achieve_goal = new long[NUM_ACHIEVEMENTS] { 10000000, 18000, 10000, 1000, 50, 10, 100, 100, 1000, 100, 25, 100, 10, 100, 50, 1000000, 25, RGame.CHALLENGES, 2000000, 5000000 };
			achieve_names = new string[NUM_ACHIEVEMENTS] { "LIFETIME SCORE OF 10,000,000", "PLAY FOR 5 HOURS", "DESTROY 10,000 ENEMIES", "DESTROY 1,000 ENEMIES IN A RUN", "BOMB COMBO OF 50", "DETONATE 10 BOMBS IN A RUN", "DETONATE 100 BOMBS", "FIRE 100 BALLISTIC BLASTS", "1,000 BALLISTIC KILLS", "COLLECT 100 MULTIPLIERS", "COLLECT 25 EXTRA LIVES", "DIE 100 TIMES", "10 WAVES WITHOUT DYING", "CLEAR 100 WAVES", "REACH WAVE 50", "SCORE 1,000,000 IN WAVES", "COMPLETE 25 CHALLENGES", "1,000,000 IN EVERY CHALLENGE", "SCORE 2,000,000 IN A CHALLENGE", "COMPOSITE SCORE OF 5,000,000" };
			// The variety achievement has no number to show, so the screen draws a dash for it.
			achieve_value[17] = -1;
		}

		public void AchieveAdd(int i) {
			AchieveAddValue(i, 1);
		}

		public void AchieveAddValue(int i, long v) {
			achieve_value[i] += v;
			CheckComplete(i, achieve_value[i]);
		}

		public void AchieveMax(int i, long v) {
			achieve_value[i] = System.Math.Max(achieve_value[i], v);
			CheckComplete(i, achieve_value[i]);
		}

		/// <summary>
		/// Marks the challenge; the achievement completes once every challenge is marked.
		/// </summary>
		public void AchieveVariety(int i, int challenge) {
			variety_challenge_score[challenge] = true;
			int count = 0;
			for (int c = 0; c < variety_challenge_score.Length; c++) {
				if (variety_challenge_score[c]) count++;
			}
			CheckComplete(i, count);
		}

		public int GetAchievementCount() {
			int count = 0;
			for (int i = 0; i < NUM_ACHIEVEMENTS; i++) {
				if (achieve_complete[i]) count++;
			}
			return count;
		}

		/// <summary>
		/// The first time a value reaches its goal the achievement is completed and announced.
		/// </summary>
		private void CheckComplete(int i, long v) {
			if (!achieve_complete[i] && v >= achieve_goal[i]) {
				achieve_complete[i] = true;
				game.NewAchievement(achieve_names[i], i);
			}
		}
	}
}
