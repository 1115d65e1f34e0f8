/// <summary>
/// Shared values kept in DB.
/// </summary>
public class UserData {
	public static string GetShareStr(string key, string defaultValue) {
		return DB.get(key) ?? defaultValue;
	}

	/// <summary>
	/// 0 for a key never saved.
	/// </summary>
	public static int GetShareInt(string key) {
		int value;
		return int.TryParse(DB.get(key), out value) ? value : 0;
	}

	public static void SetShareStr(string key, string value) {
		DB.set(key, value);
	}

	public static void SetShareInt(string key, int value) {
		DB.set(key, value.ToString());
	}
}
