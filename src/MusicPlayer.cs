/*
 * Keeps the last awakened instance in a static field so GameManager.Music can play or pause its
 * audio; the calls do nothing before one awakes.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
	private static MusicPlayer self = null;

	void Awake()
	{
		self = this;
	}

	void Start()
	{
		if (GameManager.Music)
			Play();
	}

	void Update()
	{

	}

	public static void Play()
	{
		if (self != null)
			self.audio.Play();
	}

	public static void Pause()
	{
		if (self != null)
			self.audio.Pause();
	}
}
