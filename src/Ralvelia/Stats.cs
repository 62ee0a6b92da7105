/*
 * Holds lifetime totals and a local top-ten table for each scoreboard. The tables share two flat
 * arrays, with scoreboard sb at indices sb*10 to sb*10+9 and scores kept in descending order. Each
 * score has a matching extra string at the same index.
 */
namespace Ralvelia {
	public class Stats {
		public const int MAX_LOCALS = 10;

		public long lifetime_playtime;
		public long lifetime_kills;
		public long defeated_waves;
		public long defeated_challenges;
		public int high_wave_unlocked;
		public int high_challenge_unlocked;
		public long lifetime_score;

		// raw stats
		public long[] local_scores;
		public string[] local_extras;

		public Stats() {
			high_wave_unlocked = -1;
			high_challenge_unlocked = 4;
			lifetime_score = 0;
			lifetime_kills = 0;
			lifetime_playtime = 0;
			defeated_waves = 0;
			defeated_challenges = 0;

			local_scores = new long[RGame.SCOREBOARDS * MAX_LOCALS];
			local_extras = new string[RGame.SCOREBOARDS * MAX_LOCALS];
			for (int i = 0; i < RGame.SCOREBOARDS * MAX_LOCALS; i++) {
				local_scores[i] = 0;
				// The first scoreboard's extras start as "0"; every later scoreboard's start as
				// "0:00.0".
				local_extras[i] = i >= MAX_LOCALS ? "0:00.0" : "0";
			}
		}

		public void AddToLifetimeStats(long score, int kills, int playtime) {
			lifetime_score += score;
			lifetime_kills += kills;
			lifetime_playtime += playtime;
		}

		public int AddLocalScore(long score, string extra, int sb) {
			int first_local = sb * MAX_LOCALS;
			for (int i = 0; i < MAX_LOCALS; i++) {
				// The first entry strictly lower than the new score is where it goes; the entries
				// below shift down and the tenth drops off. Adding 40 to 50, 30, 0 gives 50, 40,
				// 30 and returns 1. A tie goes after the existing equal score, and a score of 0 is
				// never placed.
				if (score > local_scores[i + first_local]) {
					for (int j = MAX_LOCALS - 1; j > i; j--) {
						local_scores[j + first_local] = local_scores[j + first_local - 1];
						local_extras[j + first_local] = local_extras[j + first_local - 1];
					}
					local_scores[i + first_local] = score;
					local_extras[i + first_local] = extra;
					return i;
				}
			}
			return -1;
		}

		public int AddLocalScoreNoDupes(long score, string extra, int sb) {
			int first_local = sb * MAX_LOCALS;
			for (int i = 0; i < MAX_LOCALS; i++) {
				if (score > local_scores[i + first_local]) {
					for (int j = MAX_LOCALS - 1; j > i; j--) {
						local_scores[j + first_local] = local_scores[j + first_local - 1];
						local_extras[j + first_local] = local_extras[j + first_local - 1];
					}
					local_scores[i + first_local] = score;
					local_extras[i + first_local] = extra;
					return i;
				} else if (score == local_scores[i + first_local]) {
					return -2;
				}
			}
			return -1;
		}

		public long GetPlayerBestScore(int sb) {
			int first_local = sb * MAX_LOCALS;
			return local_scores[first_local];
		}

		public string GetPlayerBestExtra(int sb) {
			int first_local = sb * MAX_LOCALS;
			return local_extras[first_local];
		}

		public int GetWorstScoreRank(int sb) {
			int first_local = sb * MAX_LOCALS;
			for (int i = 0; i < MAX_LOCALS; i++) {
				// Returns the index of the first zero score, which with descending order is the
				// count of filled entries; a full table gives MAX_LOCALS.
				if (local_scores[i + first_local] == 0)
					return i;
			}
			return MAX_LOCALS;
		}
	}
}
