/*
 * Plays clips loaded from Resources under "Audio/" on one of three AudioSources of the single
 * instance that Awake records. Each public method picks a source and a loop flag. A new clip on a
 * source replaces whatever that source was playing.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays the game's sounds: effects once, the street ambience and the music in a loop.
/// </summary>
public class GameAudioController : MonoBehaviour
{
	static GameAudioController m_Instance;

	public AudioSource Effects;
	public AudioSource Ambient;
	public AudioSource Music;

	void Awake()
	{
		m_Instance = this;
	}

	/// <summary>
	/// The selector chooses the source from the instance, so each caller names only its channel.
	/// </summary>
	static void Play(Func<GameAudioController, AudioSource> channel, string clip, bool loop)
	{
		AudioSource source = channel(m_Instance);
		source.clip = Resources.Load<AudioClip>("Audio/" + clip);
		source.loop = loop;
		source.Play();
	}

	public static void PlayMenuForward()
	{
		Play(c => c.Effects, "MenuForward", false);
	}

	public static void PlayMenuBack()
	{
		Play(c => c.Effects, "MenuBack", false);
	}

	public static void PlayLuckyGemWin()
	{
		Play(c => c.Effects, "LuckyGemWin", false);
	}

	public static void PlayUIUnlock()
	{
		Play(c => c.Effects, "UIUnlock", false);
	}

	public static void PlayAmbientStreet()
	{
		Play(c => c.Ambient, "AmbientStreet", true);
	}

	public static void PlayMainMusic()
	{
		Play(c => c.Music, "MainMusic", true);
	}
}
