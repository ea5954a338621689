public class GlobalInfo
{
	// The stages in play order; the menu saves the index as MaxLevel.
	public enum GameLevel
	{
		FirstStage,
		SecondStage,
		ThirdStage,
		ForthStage,
		FifthStage,
		SixthStage
	}

	// The game's state, shared by the scenes and kept across scene loads.
	public class MainGameInfo
	{
		public static GameLevel currentLevel = GameLevel.FirstStage;
		public static int health;
		public static int score;
		public static int maxGTAAmmo;
		public static int maxGTGAmmo;
		public static int maxLevelIndex;
		public static bool pauseFlag;
		public static bool soundFlag = true;
		public static bool firstStateFlag;
		public static float axisValue;
	}
}
