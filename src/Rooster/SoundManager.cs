/*
 * Plays effects and one looping music track through two AudioSources that Awake adds to the kept
 * singleton. Sound and music each have an on/off setting in PlayerPrefs that reads as on when
 * never saved. Playing checks that setting, and the tk2d methods show or flip it on a sprite.
 * Turning music off stops it, but turning it back on starts nothing until PlayMusic is called
 * again.
 */
using System;
using UnityEngine;

namespace Rooster
{
	// Sounds and one looping music track through two AudioSources; each is silent while its
	// setting (kept in PlayerPrefs) is off.
	public class SoundManager : Singleton<SoundManager>
	{
		private const string MUSIC = "pref_music_on";
		private const string SOUND = "pref_sound_on";

		private AudioSource sound;
		private AudioSource music;

		public override void Awake()
		{
			base.Awake();
			sound = gameObject.AddComponent<AudioSource>();
			music = gameObject.AddComponent<AudioSource>();
			music.loop = true;
		}

		public void PlaySound(string name)
		{
			if (IsOn(SOUND))
			{
				sound.clip = new AudioClip { name = name };
				sound.Play();
			}
		}

		public void PlaySound(string name, float seconds, Action then)
		{
			PlaySound(name);
			// The callback runs after the delay even when sound is off.
			Run.After(seconds, then);
		}

		public void PlayMusic(string name)
		{
			if (IsOn(MUSIC))
			{
				music.Stop();
				music.clip = new AudioClip { name = name };
				music.Play();
			}
		}

		public void StopAllMusic()
		{
			music.Stop();
		}

		public void MusicOn()
		{
			PlayerPrefs.SetInt(MUSIC, 1);
		}

		public void SoundOn()
		{
			PlayerPrefs.SetInt(SOUND, 1);
		}

		public void StartMusic_ToolKit2D(tk2dSprite sprite, string onSprite, string offSprite)
		{
			sprite.SetSprite(IsOn(MUSIC) ? onSprite : offSprite);
		}

		public void StartSound_Toolkit2D(tk2dSprite sprite, string onSprite, string offSprite)
		{
			sprite.SetSprite(IsOn(SOUND) ? onSprite : offSprite);
		}

		public void ButtonMusic_Toolkit2D(tk2dSprite sprite, string onSprite, string offSprite)
		{
			if (!Toggle(MUSIC, sprite, onSprite, offSprite))
			{
				StopAllMusic();
			}
		}

		public void ButtonSound_Toolkit2D(tk2dSprite sprite, string onSprite, string offSprite)
		{
			Toggle(SOUND, sprite, onSprite, offSprite);
		}

		private bool Toggle(string key, tk2dSprite sprite, string onSprite, string offSprite)
		{
			// An unsaved key counts as on, so the first press stores 0 and shows offSprite.
			bool on = !IsOn(key);
			PlayerPrefs.SetInt(key, on ? 1 : 0);
			sprite.SetSprite(on ? onSprite : offSprite);
			return on;
		}

		private bool IsOn(string key)
		{
			return PlayerPrefs.GetInt(key, 1) == 1;
		}
	}
}
