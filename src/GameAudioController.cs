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

	static void Play(AudioSource source, string clip, bool loop)
	{
		if (source == null)
		{
			return;
		}
		source.clip = Resources.Load<AudioClip>("Audio/" + clip);
		source.loop = loop;
		source.Play();
	}

	public static void PlayMenuForward()
	{
		Play(m_Instance ? m_Instance.Effects : null, "MenuForward", false);
	}

	public static void PlayMenuBack()
	{
		Play(m_Instance ? m_Instance.Effects : null, "MenuBack", false);
	}

	public static void PlayLuckyGemWin()
	{
		Play(m_Instance ? m_Instance.Effects : null, "LuckyGemWin", false);
	}

	public static void PlayUIUnlock()
	{
		Play(m_Instance ? m_Instance.Effects : null, "UIUnlock", false);
	}

	public static void PlayAmbientStreet()
	{
		Play(m_Instance ? m_Instance.Ambient : null, "AmbientStreet", true);
	}

	public static void PlayMainMusic()
	{
		Play(m_Instance ? m_Instance.Music : null, "MainMusic", true);
	}
}
