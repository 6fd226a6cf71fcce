// Stand-in for the Unity engine's built-in components, assets and Graphics: with no screen or sound device they keep their values and draw nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;

namespace UnityEngine
{
	public class Renderer : Component
	{
		[NonSerialized] Material _Material;
		public bool enabled { get; set; } = true;
		// Each renderer gets its own material on first use.
		public Material material { get { return _Material ?? (_Material = new Material()); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5;

		// Orthographic, looking along its +Z: the screen's height spans twice orthographicSize; z is the distance ahead.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unit = 2 * orthographicSize / Screen.height;
			return transform.position + transform.rotation * new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, position.z);
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> _Colors = new Dictionary<string, Color> { { "_Color", Color.white } };
		public Shader shader { get; set; }
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		/// <summary>
		/// Only _Color and names given to SetColor count as properties, whereas Unity's HasProperty
		/// asks the material's shader.
		/// </summary>
		public bool HasProperty(string name) { return _Colors.ContainsKey(name); }
		public void SetColor(string name, Color value) { _Colors[name] = value; }
	}

	public sealed class Sprite : Object
	{
		public Bounds bounds { get; private set; }

		// Sizes in world units at 100 pixels per unit; pivot is a fraction of the rect.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			var size = new Vector3(rect.width / 100, rect.height / 100, 0);
			return new Sprite { name = texture.name, bounds = new Bounds(new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0), size) };
		}
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		readonly SKBitmap _Bitmap;

		public Texture2D(int width, int height) : this(new SKBitmap(width, height)) { }

		Texture2D(SKBitmap bitmap)
		{
			_Bitmap = bitmap;
			width = bitmap.Width;
			height = bitmap.Height;
		}

		// null when the bytes are no image.
		internal static Texture2D Decode(byte[] data)
		{
			SKBitmap b = data == null ? null : SKBitmap.Decode(data);
			return b == null ? null : new Texture2D(b);
		}

		public byte[] EncodeToJPG()
		{
			using (SKImage image = SKImage.FromBitmap(_Bitmap))
			using (SKData data = image.Encode(SKEncodedImageFormat.Jpeg, 75))
				return data.ToArray();
		}
	}

	// The renderer's images: they keep their size, nothing is drawn into them.
	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public static RenderTexture GetTemporary(int width, int height) { return new RenderTexture(width, height, 0); }
		/// <summary>
		/// Does nothing, whereas Unity returns the texture to its pool of temporary textures.
		/// </summary>
		public static void ReleaseTemporary(RenderTexture temp) { }
	}

	public static class Graphics
	{
		/// <summary>
		/// Both bodies are empty, so dest keeps what it held, whereas Unity renders source into
		/// dest.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void BlitMultiTap(Texture source, RenderTexture dest, Material mat, params Vector2[] offsets) { }
	}

	public class AudioClip : Object
	{
		float[] _Data = new float[0];
		/// <summary>
		/// Counts every float across all channels (lengthSamples times channels), whereas Unity's
		/// samples counts per channel: a 1000-sample stereo clip gives 2000 here and 1000 in Unity.
		/// </summary>
		public int samples { get { return _Data.Length; } }
		public int channels { get; private set; }
		public int frequency { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, _Data = new float[lengthSamples * channels], channels = channels, frequency = frequency };
		}

		public bool SetData(float[] data, int offsetSamples)
		{
			Array.Copy(data, 0, _Data, offsetSamples, Math.Min(data.Length, _Data.Length - offsetSamples));
			return true;
		}

		public bool GetData(float[] data, int offsetSamples)
		{
			Array.Copy(_Data, offsetSamples, data, 0, Math.Min(data.Length, _Data.Length - offsetSamples));
			return true;
		}
	}
	public class AnimationClip : Object { }
	public class Shader : Object { }
	public class RuntimeAnimatorController : Object { }
	public class AssetBundle : Object { }

	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		/// <summary>
		/// No sound plays and isPlaying stays true until Stop, whereas Unity clears it when a clip
		/// that does not loop ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Collider2D : Behaviour
	{
		internal static readonly List<Collider2D> all = new List<Collider2D>();
		public Collider2D() { all.Add(this); }
		internal virtual bool Holds(Vector2 point) { return false; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 offset { get; set; }
		public Vector2 size { get; set; }

		// The box is scaled with the object; its rotation is left out.
		internal override bool Holds(Vector2 point)
		{
			Vector3 c = transform.TransformPoint(offset), s = Vector3.Scale(transform.lossyScale, size);
			return Math.Abs(point.x - c.x) * 2 <= Math.Abs(s.x) && Math.Abs(point.y - c.y) * 2 <= Math.Abs(s.y);
		}
	}

	public static class Physics2D
	{
		// Of the colliders on active objects that hold the point, the one nearest the camera (lowest z).
		public static Collider2D OverlapPoint(Vector2 point)
		{
			Collider2D.all.RemoveAll(c => c.destroyed);
			return Collider2D.all.Where(c => c.gameObject.activeInHierarchy && c.Holds(point)).OrderBy(c => c.transform.position.z).FirstOrDefault();
		}
	}

	public class CanvasGroup : Component
	{
		public float alpha { get; set; } = 1;
	}

	public class Animator : Behaviour
	{
		[NonSerialized] readonly Dictionary<string, int> _Integers = new Dictionary<string, int>();
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public void SetInteger(string name, int value) { _Integers[name] = value; }
	}
}
