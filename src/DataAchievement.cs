/// <summary>
/// Holds one achievement's id, name and score together with its progress count, level and unlock
/// state, and each property only reads or writes its backing field with no checks.
/// </summary>
public class DataAchievement{

	public enum Achievement { ac0, ac1, ac2, ac3, ac4, ac5, ac6, ac7, ac8, ac9, ac10, ac11, ac12, ac13, ac14, ac15,
		ac16, ac17, ac18, ac19, ac20, ac21, ac22, ac23, ac24, ac25, ac26, ac27, ac28, ac29, ac30 }
	
	public int ID;
	public string Name;
	
	private int score;
	private int count;
	private Level level;
	private bool unlock;

	/// <summary>
	/// Optional arguments let a new entry be built from id, name and score alone: count 0,
	/// Level.LOW and locked.
	/// </summary>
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
