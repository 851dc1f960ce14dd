/*
 * The Play Games ids: LeaderboardData reads every string constant here by reflection, the
 * "leaderboard_..." ones as leaderboards and the "achievement_..." ones as achievements. Play Games
 * is not rebuilt here and no code reports to a board by name, so there are none.
 */
public static class GPGSID
{
}
