// Stand-in for the ad and sign-in SDK: shows no adverts. The signed-in account is the name in the
// GAME_ACCOUNT environment variable (unset: not signed in, an empty name).
using System;

public class ADManager
{
	public static void init()
	{
	}

	public static string GetAccount()
	{
		return Environment.GetEnvironmentVariable("GAME_ACCOUNT") ?? string.Empty;
	}

	/// <summary>
	/// Stands for the close advert, whose answer is to leave the game.
	/// </summary>
	public static void ShowCloseAD()
	{
		UI.ExitGame();
	}
}
