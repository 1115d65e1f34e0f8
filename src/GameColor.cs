/*
 * Hands out background colors from a fixed palette of eleven and marks each one as used, so games
 * on screen tend to differ. Reset clears every mark. Init fills the palette only once, and both
 * public methods call it first.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameColor
{
	public class BackgroundColor
	{
		public bool isUsing;
		public Color color;

		public BackgroundColor(int r, int g, int b)
		{
			// Channels are given as 0–255 and scaled to Unity's 0–1 range, so 60 becomes about
			// 0.235.
			color = new Color(r / 255f, g / 255f, b / 255f);
			isUsing = false;
		}
	}

	static List<BackgroundColor> backgroundColors = new List<BackgroundColor>();
	static bool isInit = false;

	public static void Init()
	{
		if (!isInit)
		{
			backgroundColors.Add(new BackgroundColor(60, 147, 158));
			backgroundColors.Add(new BackgroundColor(150, 63, 119));
			backgroundColors.Add(new BackgroundColor(112, 112, 112));
			backgroundColors.Add(new BackgroundColor(109, 69, 150));
			backgroundColors.Add(new BackgroundColor(180, 129, 64));
			backgroundColors.Add(new BackgroundColor(214, 102, 102));
			backgroundColors.Add(new BackgroundColor(89, 60, 184));
			backgroundColors.Add(new BackgroundColor(69, 158, 47));
			backgroundColors.Add(new BackgroundColor(42, 54, 39));
			backgroundColors.Add(new BackgroundColor(150, 69, 69));
			backgroundColors.Add(new BackgroundColor(65, 184, 169));

			isInit = true;
		}
	}

	public static Color GetRandom()
	{
		Init();

		BackgroundColor color = backgroundColors[MathUtil.random(0, backgroundColors.Count - 1)];

		// Tries up to 20 random draws for an unused color. If every draw hits a used one, the last
		// draw is marked and returned anyway, so a color can end up shared.
		for (int i = 0; i < 20; i++)
		{
			if (!color.isUsing)
			{
				color.isUsing = true;
				return color.color;
			}
			else
			{
				color = backgroundColors[MathUtil.random(0, backgroundColors.Count - 1)];
			}
		}

		color.isUsing = true;
		return color.color;
	}

	public static void Reset()
	{
		Init();

		for (int i = 0; i < backgroundColors.Count; i++)
		{
			backgroundColors[i].isUsing = false;
		}
	}
}
