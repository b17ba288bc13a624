/// <summary>
/// Plain record. Count, Level and Unlock default to 0, LOW and false, and the properties do no
/// checking.
/// </summary>
public class DataAchievement{
	
	public int ID;
	public string Name;
	
	private int score;
	private int count;
	private Level level;
	private bool unlock;

	public DataAchievement(int id, string name, int score, int count = 0, Level level = Level.LOW, bool unlock = false){
		this.ID = id;
		this.Name = name;
		this.Score = score;
		this.Count = count;
		this.Level = level;
		this.Unlock = unlock;
	}

	public int Score {
		get {
			return score;
		}
		set {
			score = value;
		}
	}

	public int Count {
		get {
			return count;
		}
		set {
			count = value;
		}
	}

	public Level Level {
		get {
			return level;
		}
		set {
			level = value;
		}
	}

	public bool Unlock {
		get {
			return unlock;
		}
		set {
			unlock = value;
		}
	}
}
