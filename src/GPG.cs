/// <summary>
/// Achievement and leaderboard ids used by Kitchen; each value must match an id registered for the
/// game on Google Play Games.
/// </summary>
public static class GPG
{
   public const string achievement_50_000_to_go = "YOUR_ACHIEVEMENT_50_000_TO_GO_ID";

   public const string achievement_a_billion = "YOUR_ACHIEVEMENT_A_BILLION_ID";

   public const string achievement_1_000_000 = "YOUR_ACHIEVEMENT_1_000_000_ID";

   public const string leaderboard_best_pizza_clickers = "YOUR_LEADERBOARD_BEST_PIZZA_CLICKERS_ID";

   public const string achievement_500_000 = "YOUR_ACHIEVEMENT_500_000_ID";

   public const string achievement_good_start = "YOUR_ACHIEVEMENT_GOOD_START_ID";
}
