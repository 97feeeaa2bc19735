namespace I2.Loc
{
    /// <summary>
    /// Localized terms used by scripts; the texts are in Resources/I2Languages.csv.
    /// </summary>
    public static class ScriptLocalization
    {
        public static class GameOver
        {
            public static string NewBest { get { return LocalizationManager.GetTranslation("GameOver/NewBest"); } }
            public static string BestScore { get { return LocalizationManager.GetTranslation("GameOver/BestScore"); } }
        }
    }
}
