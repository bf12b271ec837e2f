// Stand-in for the Unity engine (UnityEngine): renderers, materials, meshes, line renderers,
// particles, sound, cameras and textures. They keep what is set on them and draw nothing;
// the camera maps screen pixels onto the x/z plane below it, and textures encode real PNG files.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Shader : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();

		public Material(Shader shader) { _colors["_Color"] = Color.white; }

		public Material(Material source)
		{
			name = source.name;
			_colors = new Dictionary<string, Color>(source._colors);
			_offsets = new Dictionary<string, Vector2>(source._offsets);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public Color GetColor(string name)
		{
			Color c;
			return _colors.TryGetValue(name, out c) ? c : new Color(0, 0, 0, 0);
		}

		public void SetColor(string name, Color value) { _colors[name] = value; }

		public void SetTextureOffset(string name, Vector2 offset) { _offsets[name] = offset; }

		public Vector2 GetTextureOffset(string name)
		{
			Vector2 v;
			return _offsets.TryGetValue(name, out v) ? v : new Vector2(0, 0);
		}

		internal override Object CloneAsset() { return new Material(this); }
	}

	public class Renderer : Component
	{
		bool _enabled = true;
		Material _material;
		bool _ownMaterial;

		public bool enabled { get { return _enabled; } set { _enabled = value; } }

		public Material sharedMaterial { get { return _material; } set { _material = value; _ownMaterial = false; } }

		// as in Unity: the renderer's own copy of its material, made on first use
		public Material material
		{
			get
			{
				if (_material != null && !_ownMaterial) { _material = new Material(_material); _ownMaterial = true; }
				return _material;
			}
			set { _material = value; _ownMaterial = true; }
		}

		internal override void OnCopiedInternal() { _ownMaterial = false; }
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		Vector3[] _positions = new Vector3[2];
		public float startWidth = 1, endWidth = 1;

		public void SetPosition(int index, Vector3 position) { _positions[index] = position; }

		public void SetPositions(Vector3[] positions) { _positions = (Vector3[])positions.Clone(); }

		internal override void OnCopiedInternal() { base.OnCopiedInternal(); _positions = (Vector3[])_positions.Clone(); }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public Color32[] colors32 = new Color32[0];
		public Vector3[] normals = new Vector3[0];

		/// <summary>
		/// A vertex shared by several triangles keeps the last triangle's face normal in this stub,
		/// while Unity averages the normals of the faces that share it.
		/// </summary>
		public void RecalculateNormals()
		{
			normals = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3)
			{
				Vector3 a = vertices[triangles[i]], b = vertices[triangles[i + 1]], c = vertices[triangles[i + 2]];
				Vector3 n = Vector3.Cross(b - a, c - a).normalized;
				normals[triangles[i]] = normals[triangles[i + 1]] = normals[triangles[i + 2]] = n;
			}
		}

		public Bounds bounds { get; private set; }

		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Vector3 min = vertices[0], max = vertices[0];
			foreach (var v in vertices)
			{
				min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
				max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
			}
			bounds = new Bounds((min + max) / 2, max - min);
		}

		public void MarkDynamic() { }

		internal override Object CloneAsset()
		{
			var m = (Mesh)base.CloneAsset();
			m.vertices = (Vector3[])vertices.Clone(); m.uv = (Vector2[])uv.Clone(); m.triangles = (int[])triangles.Clone();
			m.colors32 = (Color32[])colors32.Clone(); m.normals = (Vector3[])normals.Clone();
			return m;
		}

		// a unit quad facing -z, as Unity's primitive Quad with its vertex order (bottom left, top right,
		// bottom right, top left) (the other primitives as the same plain quad)
		internal static Mesh Primitive(PrimitiveType type)
		{
			var m = new Mesh { name = type.ToString() };
			m.vertices = new[] { new Vector3(-0.5f, -0.5f, 0), new Vector3(0.5f, 0.5f, 0), new Vector3(0.5f, -0.5f, 0), new Vector3(-0.5f, 0.5f, 0) };
			m.uv = new[] { new Vector2(0, 0), new Vector2(1, 1), new Vector2(1, 0), new Vector2(0, 1) };
			m.triangles = new[] { 0, 1, 2, 1, 0, 3 };
			return m;
		}
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	}

	public class MeshFilter : Component
	{
		Mesh _mesh;
		bool _own;

		public Mesh sharedMesh { get { return _mesh; } set { _mesh = value; _own = false; } }

		// as in Unity: the filter's own copy of its mesh, made on first use
		public Mesh mesh
		{
			get
			{
				if (_mesh == null) { _mesh = new Mesh(); _own = true; }
				else if (!_own) { _mesh = (Mesh)_mesh.CloneAsset(); _own = true; }
				return _mesh;
			}
			set { _mesh = value; _own = true; }
		}

		internal override void OnCopiedInternal() { _own = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }

		public void Play() { Play(true); }

		public void Play(bool withChildren)
		{
			isPlaying = true; isPaused = false;
			if (withChildren) foreach (Transform child in transform) { var p = child.GetComponent<ParticleSystem>(); if (p != null) p.Play(true); }
		}

		public void Stop() { Stop(true); }

		public void Stop(bool withChildren)
		{
			isPlaying = false; isPaused = false;
			if (withChildren) foreach (Transform child in transform) { var p = child.GetComponent<ParticleSystem>(); if (p != null) p.Stop(true); }
		}

		public void Pause(bool withChildren)
		{
			isPaused = true;
			if (withChildren) foreach (Transform child in transform) { var p = child.GetComponent<ParticleSystem>(); if (p != null) p.Pause(true); }
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		// not Unity's: how often Play was called (for the tests)
		public int playCount;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; playCount++; }

		public void Stop() { isPlaying = false; }
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public enum TextureFormat { RGB24 = 3 }

	public class RenderTexture : Texture
	{
		internal Color32[] _pixels;

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width; this.height = height;
			_pixels = new Color32[width * height];
		}

		public static RenderTexture active;

		// the renderer is not rebuilt: what a test or the host puts into the texture stands for what the camera drew
		public void SetPixel(int x, int y, Color32 c) { _pixels[y * width + x] = c; }
	}

	public class Texture2D : Texture
	{
		Color32[] _pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width; this.height = height;
			_pixels = new Color32[width * height];
			for (int i = 0; i < _pixels.Length; i++) _pixels[i] = new Color32(0, 0, 0, 255);
		}

		// copies the active render texture's pixels (the screen's blank pixels where none is active)
		public void ReadPixels(Rect source, int destX, int destY)
		{
			var rt = RenderTexture.active;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
				{
					int tx = destX + x, ty = destY + y;
					if (tx >= width || ty >= height) continue;
					int sx = (int)source.x + x, sy = (int)source.y + y;
					_pixels[ty * width + tx] = rt != null && sx < rt.width && sy < rt.height ? rt._pixels[sy * rt.width + sx] : new Color32(0, 0, 0, 255);
				}
		}

		public void Apply() { }

		// an RGB PNG of the pixels
		internal byte[] EncodePng()
		{
			var raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)   // PNG rows run top to bottom, Unity's bottom to top
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++)
				{
					var c = _pixels[y * width + x];
					raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b);
				}
			}
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var header = new MemoryStream();
			WriteInt(header, width); WriteInt(header, height);
			header.WriteByte(8); header.WriteByte(2); header.WriteByte(0); header.WriteByte(0); header.WriteByte(0);
			Chunk(png, "IHDR", header.ToArray());
			var z = new MemoryStream();
			using (var zl = new ZLibStream(z, CompressionLevel.Optimal, true)) { raw.Position = 0; raw.CopyTo(zl); }
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteInt(Stream s, int v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }

		static void Chunk(Stream s, string type, byte[] data)
		{
			WriteInt(s, data.Length);
			var body = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) body[i] = (byte)type[i];
			Array.Copy(data, 0, body, 4, data.Length);
			s.Write(body, 0, body.Length);
			WriteInt(s, (int)Crc(body));
		}

		static uint Crc(byte[] data)
		{
			uint c = 0xffffffff;
			foreach (byte b in data)
			{
				c ^= b;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xedb88320 ^ (c >> 1) : c >> 1;
			}
			return c ^ 0xffffffff;
		}
	}

	public static class ImageConversion
	{
		public static byte[] EncodeToPNG(this Texture2D tex) { return tex.EncodePng(); }
	}

	public static class ScreenCapture
	{
		// the renderer is not rebuilt: the screen is a blank image of the screen's size
		public static void CaptureScreenshot(string filename)
		{
			var tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
			File.WriteAllBytes(filename, tex.EncodeToPNG());
		}
	}

	public class Sprite : Object { }

	// a camera looking straight down at the x/z plane: its height (y) is the zoom, as many world units
	// seen across the screen's height as the plane lies below it
	public class Camera : Behaviour
	{
		public RenderTexture targetTexture;

		/// <summary>
		/// This stub finds the camera by the object name "Main Camera"; Unity returns the first
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				var go = GameObject.Find("Main Camera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		float UnitsPerPixel(float depth) { return depth / Screen.height; }

		// screen pixels onto the plane `z` units below the camera (z: the point's distance from the camera)
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float k = UnitsPerPixel(p.z);
			return new Vector3(c.x + (p.x - Screen.width / 2f) * k, c.y - p.z, c.z + (p.y - Screen.height / 2f) * k);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 c = transform.position;
			Vector3 ground = ScreenToWorldPoint(new Vector3(p.x, p.y, c.y));
			return new Ray(new Vector3(ground.x, c.y, ground.z), new Vector3(0, -1, 0));
		}
	}
}
