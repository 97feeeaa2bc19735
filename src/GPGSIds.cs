/// <summary>
/// Holds five achievement ids and one leaderboard id as compile-time constants, so each id is
/// written once and referenced by name; const values are inlined wherever they are used.
/// </summary>
public static class GPGSIds {
    public const string achievement_its_a_tower = "ACHIEVEMENT_ID_PLACEHOLDER_1";
    public const string achievement_it_begins_to_be_huge = "ACHIEVEMENT_ID_PLACEHOLDER_2";
    public const string leaderboard_best_score = "LEADERBOARD_ID_PLACEHOLDER";
    public const string achievement_10_in_a_row = "ACHIEVEMENT_ID_PLACEHOLDER_3";
    public const string achievement_buy_another_character = "ACHIEVEMENT_ID_PLACEHOLDER_4";
    public const string achievement_i_want_it_all = "ACHIEVEMENT_ID_PLACEHOLDER_5";
}
