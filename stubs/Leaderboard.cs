// Stand-in for the game's ranking server and its client: each account's best score is kept in
// leaderboard.txt in Application.persistentDataPath, so the accounts that played on this machine rank
// against each other; answers come as the server's JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public class Leaderboard
{
	public enum Type
	{
		Total,
	}

	const int RivalCount = 25;
	public const string APP = "game";
	public static string ID = string.Empty;
	static readonly Dictionary<string, string> cache = new Dictionary<string, string>();

	static Leaderboard()
	{
		Host.afterReset += () => cache.Clear();
	}

	public static void sendScore(string app, string id, int score)
	{
		record(id, score);
	}

	/// <summary>
	/// Records the score, then answers with the player's rank and up to 25 rivals on either side
	/// (rank 1 is the highest), and keeps that answer as the cache.
	/// </summary>
	public static void setgetBest(string app, string id, int score, Action<string> callback)
	{
		List<KeyValuePair<string, int>> ranked = record(id, score).OrderByDescending(p => p.Value).ToList();
		int me = ranked.FindIndex(p => p.Key == id);
		Func<int, object> person = i => new { rank = i + 1, score = ranked[i].Value, nick = ranked[i].Key };
		string json = me < 0 ? "{\"status\":0}" : JsonSerializer.Serialize(new {
			status = 0,
			me = person(me),
			toprivals = Enumerable.Range(Math.Max(0, me - RivalCount), Math.Min(me, RivalCount)).Select(person),
			bottomrivals = Enumerable.Range(me + 1, Math.Min(ranked.Count - me - 1, RivalCount)).Select(person),
		});
		cache[app] = json;
		callback(json);
	}

	public static bool HasCache(string app, Type type)
	{
		return cache.ContainsKey(app);
	}

	public static string GetCache(string app, Type type)
	{
		return cache[app];
	}

	/// <summary>
	/// Keeps the higher of the recorded and the given score; an empty ID records nothing.
	/// </summary>
	static Dictionary<string, int> record(string id, int score)
	{
		string path = Path.Combine(Application.persistentDataPath, "leaderboard.txt");
		Dictionary<string, int> scores = new Dictionary<string, int>();
		if (File.Exists(path))
		{
			foreach (string line in File.ReadAllLines(path))
			{
				string[] cells = line.Split('\t');
				scores[cells[0]] = int.Parse(cells[1]);
			}
		}
		if (string.IsNullOrEmpty(id) || (scores.TryGetValue(id, out int best) && score <= best))
			return scores;
		scores[id] = score;
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllLines(path, scores.Select(p => p.Key + "\t" + p.Value));
		return scores;
	}
}
