// Stand-in for Unity (the engine is not rebuilt): Animator, AudioSource, AudioClip, Texture2D and
// Sprite. Nothing is drawn or heard: the animator keeps the state played, the audio source the
// clips played, and a texture its size, read by decoding the image bytes with StbImageSharp.
using System;
using System.Collections.Generic;
using StbImageSharp;

namespace UnityEngine {
	public class Animator : MonoBehaviour {
		public string currentState;

		public void Play(string stateName) {
			currentState = stateName;
		}
	}

	public class AudioClip : Object {
		public AudioClip(string name) {
			this.name = name;
		}
	}

	public class AudioSource : MonoBehaviour {
		public readonly List<AudioClip> playedClips = new List<AudioClip>();

		public void PlayOneShot(AudioClip clip) {
			playedClips.Add(clip);
		}
	}

	public class Texture2D : Object {
		public int width;
		public int height;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// Decodes a JPEG or PNG image and takes its size; false if the bytes are no image.
		/// </summary>
		public bool LoadImage(byte[] data) {
			try {
				ImageResult image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
				width = image.Width;
				height = image.Height;
				return true;
			} catch (Exception) {
				return false;
			}
		}
	}

	public class Sprite : Object {
		public Texture2D texture;
		public Rect rect;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			Sprite sprite = new Sprite();
			sprite.texture = texture;
			sprite.rect = rect;
			return sprite;
		}
	}
}
