/// <summary>
/// Play Games ids of the leaderboards and achievements. ReadDataLv4 also uses the achievement ids as
/// PlayerPrefs keys, so each is distinct.
/// </summary>
public static class Googleid {
	public const string leaderboard_best_score = "Your leaderboard best score id";
	public const string leaderboard_top_level_passed = "Your leaderboard top level passed id";
	public const string achievement_passed_level_5 = "Your achievement passed level 5 id";
	public const string achievement_passed_level_10 = "Your achievement passed level 10 id";
	public const string achievement_passed_level_15 = "Your achievement passed level 15 id";
	public const string achievement_passed_level_20 = "Your achievement passed level 20 id";
	public const string achievement_passed_level_25 = "Your achievement passed level 25 id";
	public const string achievement_passed_level_30 = "Your achievement passed level 30 id";
	public const string achievement_passed_level_35 = "Your achievement passed level 35 id";
	public const string achievement_passed_level_40 = "Your achievement passed level 40 id";
	public const string achievement_passed_level_45 = "Your achievement passed level 45 id";
	public const string achievement_passed_level_50 = "Your achievement passed level 50 id";
	public const string achievement_passed_level_55 = "Your achievement passed level 55 id";
	public const string achievement_passed_level_60 = "Your achievement passed level 60 id";
	public const string achievement_passed_level_65 = "Your achievement passed level 65 id";
	public const string achievement_passed_level_70 = "Your achievement passed level 70 id";
	public const string achievement_passed_level_75 = "Your achievement passed level 75 id";
	public const string achievement_passed_level_80 = "Your achievement passed level 80 id";
	public const string achievement_passed_level_85 = "Your achievement passed level 85 id";
	public const string achievement_passed_level_90 = "Your achievement passed level 90 id";
}
