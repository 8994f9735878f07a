// Stand-in for the audio toolkit's AudioController: prints what would sound.
using UnityEngine;

public static class AudioController
{
	public static void Play(string audioID) { Engine.Print("sound: " + audioID); }
	public static void PlayMusic(string audioID) { Engine.Print("music: " + audioID); }
	public static void StopMusic() { Engine.Print("music: stop"); }
}
