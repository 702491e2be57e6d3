public class GameConfig {
	public const bool useGA = true;
	
	// Indexed by rank; rank 0 has no achievement.
	public static readonly string[] ACH_RANKS = {"", "ACHIEVEMENT_ID_RANK_1", "ACHIEVEMENT_ID_RANK_2", "ACHIEVEMENT_ID_RANK_3", "ACHIEVEMENT_ID_RANK_4", "ACHIEVEMENT_ID_RANK_5"};
}
