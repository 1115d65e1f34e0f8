/*
 * Holds the game's global state in static fields: pause flags, score and best score, coins, level,
 * speed and audio settings. GameStart sets the values for a new run. Level-up thresholds, hurdle
 * percentages and speed-ups are derived from Level and Time.timeScale. LoadData and SaveData move
 * the persistent part through UserData, and SaveData then writes the DB that Init opens.
 */
using UnityEngine;

public class GameManager : Singleton<GameManager>
{
	public const int MaxLevel = 4;

	static bool _pause = false;
	static bool _pauseMakeHurdle = false;
	static bool _playing = false;
	static float _score = 0f;
	static float _bestScore;
	static int _coin;
	static int _level = 0;
	static bool _gameOver = false;
	static bool _sound;
	static bool _music;
	static int _lv2Count = 0;

	static float _timeScalePercent = 1f;

	public static void Init()
	{
		DB.open(string.Empty);
	}

	public static void Reset()
	{
		Playing = false;
		PauseMakeHurdle = false;
	}

	public static bool Pause
	{
		get { return _pause; }
		set { _pause = value; }
	}

	public static bool PauseMakeHurdle
	{
		get { return _pauseMakeHurdle; }
		set { _pauseMakeHurdle = value; }
	}

	public static bool Playing
	{
		get { return _playing; }
		set { _playing = value; }
	}

	public static float Score
	{
		get { return _score; }
		set { _score = value; }
	}

	public static float BestScore
	{
		get 
		{
			// Reading raises the stored best to the current Score, so a new record is kept without
			// a separate update.
			_bestScore = Mathf.Max(Score, _bestScore);
			return _bestScore;
		}
		set { _bestScore = value; }
	}

	public static int Coin
	{
		// The value lives in _coin only in encoded form; every get decodes it and every set
		// encodes it.
		get { return SimpleEnc.decInt(_coin); }
		set { _coin = SimpleEnc.encInt(value); }
	}

	public static bool IsLevelUp
	{
		get
		{
			// The thresholds are 500 at level 1, 2500 at level 2 and 9000 at level 3; any other
			// level never levels up.
			if ((Level == 1 && 500 <= Score)
			|| (Level == 2 && 2500 <= Score)
			|| (Level == 3 && 9000 <= Score))
			{
				return true;
			}

			return false;
		}
	}

	public static int Level
	{
		get { return _level; }
		set
		{
			_level = value;
		}
	}

	public static bool IsMaxLevel
	{
		get { return MaxLevel <= Level; }
	}

	public static int HurdlePercent
	{
		get
		{
			// Level 1 gives 15, level 2 gives 25, and any other level gives 30.
			if (Level == 1)
			{
				return 15;
			}
			else
			if (Level == 2)
			{
				return 25;
			}
			else
			{
				return 30;
			}
		}
	}

	public static bool IsGameOver
	{
		get { return _gameOver; }
	}

	public static void GameStart()
	{
		_gameOver = false;
		Playing = true;
		Pause = false;
		PauseMakeHurdle = false;
		Score = 0f;
		Level = 1;
		Speed = 0.9f;
	}

	public static bool SpeedUP()
	{
		if (1f <= Time.timeScale)
			return false;

		// Steps by a quarter of the last Speed value and caps at 1. From 0.9, for example, 0.9 +
		// 0.225 = 1.125, which is clamped to 1. Returns false once the scale is already 1.
		Time.timeScale += 0.25f * _timeScalePercent;

		if (1f < Time.timeScale)
			Time.timeScale = 1f;
		
		return true;
	}

	public static float Speed
	{
		get { return Time.timeScale; }
		set
		{
			// Remembers the base value so the SpeedUP steps scale with it.
			_timeScalePercent = value;
			Time.timeScale = 1f * value;
		}
	}

	public static bool Sound
	{
		get
		{
			return _sound;
		}
		set
		{
			_sound = value;
			AudioListener.volume = value ? 1 : 0;
		}
	}

	public static bool Music
	{
		get
		{
			return _music;
		}
		set
		{
			_music = value;
			if (value)
			{
				MusicPlayer.Play();
			}
			else
			{
				MusicPlayer.Pause();
			}
		}
	}

	public static bool CanSlpitTopDown
	{
		get
		{
			return 4 <= Lv2ArrivedCount;
		}
	}

	public static int Lv2ArrivedCount
	{
		get
		{
			return _lv2Count;
		}
		set
		{
			_lv2Count = value;
		}
	}

	public static void LoadData()
	{
		Sound = bool.Parse(UserData.GetShareStr("sound", "true"));
		Music = bool.Parse(UserData.GetShareStr("music", "true"));
		Coin = UserData.GetShareInt("coin");
		BestScore = UserData.GetShareInt("bestScore");
		_lv2Count = UserData.GetShareInt("lv2Count");
	}

	public static void SaveData()
	{
		UserData.SetShareStr("sound", Sound.ToString());
		UserData.SetShareStr("music", Music.ToString());
		UserData.SetShareInt("coin", Coin);
		UserData.SetShareInt("bestScore", (int)BestScore);
		UserData.SetShareInt("lv2Count", _lv2Count);
		DB.save();
	}

	public static void SaveDummy()
	{
		DB.save();
	}
}
