/// <summary>
/// Collects achievement and leaderboard identifiers as string constants, so callers reference a
/// member name rather than a raw identifier string. Because they are const, each value is compiled
/// into every caller, and editing one takes effect only after those callers are rebuilt. Only
/// leaderboard_ names a leaderboard.
/// </summary>
public static class GPGSIds {
	public const string achievement_50___100 = "ACHIEVEMENT_ID_PLACEHOLDER_1";
	public const string achievement_1_ = "ACHIEVEMENT_ID_PLACEHOLDER_2";
	public const string achievement_100_ = "ACHIEVEMENT_ID_PLACEHOLDER_3";
	public const string achievement_1___100 = "ACHIEVEMENT_ID_PLACEHOLDER_4";
	public const string leaderboard_ = "LEADERBOARD_ID_PLACEHOLDER";
	public const string achievement_1000_ = "ACHIEVEMENT_ID_PLACEHOLDER_5";
	public const string achievement_2000_ = "ACHIEVEMENT_ID_PLACEHOLDER_6";
	public const string achievement_3000_ = "ACHIEVEMENT_ID_PLACEHOLDER_7";
	public const string achievement_200_ = "ACHIEVEMENT_ID_PLACEHOLDER_8";
	public const string achievement_10_ = "ACHIEVEMENT_ID_PLACEHOLDER_9";
	public const string achievement_ = "ACHIEVEMENT_ID_PLACEHOLDER_10";
	public const string achievement_50_ = "ACHIEVEMENT_ID_PLACEHOLDER_11";
	public const string achievement_10___100 = "ACHIEVEMENT_ID_PLACEHOLDER_12";
}
