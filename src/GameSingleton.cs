/// <summary>
/// Carries the level, the pool size, the number of zombies to spawn and the scene that LoadingScreen loads
/// next from one scene to another. Created on first use, it starts where BackToMenu resets it.
/// </summary>
public class GameSingleton {

	private static GameSingleton _instance;

	private int level = 1;
	private int limit = 3;
	private int totalWillSpawn = 10;
	private string levelToLoad;

	public static GameSingleton instance {
		get {
			if (_instance == null) {
				_instance = new GameSingleton ();
			}
			return _instance;
		}
	}

	public int getLevel () {
		return level;
	}

	public void setLevel (int _level) {
		level = _level;
	}

	public int getLimit () {
		return limit;
	}

	public void setLimit (int _limit) {
		limit = _limit;
	}

	public int getTotalWillSpawn () {
		return totalWillSpawn;
	}

	public void setTotalWillSpawn (int _totalWillSpawn) {
		totalWillSpawn = _totalWillSpawn;
	}

	public string getLevelToLoad () {
		return levelToLoad;
	}

	public void setLevelToLoad (string _levelToLoad) {
		levelToLoad = _levelToLoad;
	}
}
