using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs T1-T3 (screen capture, camera screenshot, the editor's layout helpers) on input made here,
// and the rules of the visual components (T4) that can break.
public class ToolsTests
{
	static string TempDir()
	{
		var dir = Path.Combine(Path.GetTempPath(), "spacegame-tools-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	// width and height from the PNG's IHDR
	static (int, int) PngSize(byte[] png)
	{
		Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png.Take(8));
		Assert.Equal("IHDR", System.Text.Encoding.ASCII.GetString(png, 12, 4));
		return (BigEndian(png, 16), BigEndian(png, 20));
	}

	static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }

	// the RGB bytes of pixel (x, row) of an 8-bit RGB PNG whose rows are unfiltered (row 0 at the top)
	static byte[] PngPixel(byte[] png, int x, int row)
	{
		var idat = new MemoryStream();
		for (int at = 8; at < png.Length; at += 12 + BigEndian(png, at))
			if (System.Text.Encoding.ASCII.GetString(png, at + 4, 4) == "IDAT") idat.Write(png, at + 8, BigEndian(png, at));
		idat.Position = 0;
		var raw = new MemoryStream();
		using (var z = new ZLibStream(idat, CompressionMode.Decompress)) z.CopyTo(raw);
		var bytes = raw.ToArray();
		int stride = 1 + 3 * PngSize(png).Item1;
		Assert.Equal(0, bytes[row * stride]);
		return bytes.Skip(row * stride + 1 + 3 * x).Take(3).ToArray();
	}

	static string[] Files(string dir) { return Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n).ToArray(); }

	[Fact]
	public void ScreenCaptureSavesFramesWhileQIsToggledOnAndStopsAfterEndFlame()
	{
		Play.FreshSave();
		Engine.Reset();
		var host = new Host(new StringWriter());
		string dir = TempDir();
		try
		{
			var byKey = new GameObject("ScreenCapture").AddComponent<ScreenCapture>();
			byKey.directoryPath = dir + "/key";
			host.Do("wait 0.1");
			Assert.Empty(Files(dir + "/key"));
			host.Do("key q");
			host.Do("wait 0.03");
			host.Do("key q");
			host.Do("wait 0.1");
			Assert.Equal(new[] { "ScreenCapture_0.png", "ScreenCapture_1.png" }, Files(dir + "/key"));

			var atOnce = new GameObject("ScreenCapture").AddComponent<ScreenCapture>();
			atOnce.directoryPath = dir + "/start";
			atOnce.start = true;
			atOnce.endFlame = 2;
			host.Do("wait 0.2");
			Assert.False(atOnce.gameObject.activeSelf);
			Assert.Equal(new[] { "ScreenCapture_0.png", "ScreenCapture_1.png", "ScreenCapture_2.png" }, Files(dir + "/start"));
			foreach (var f in Directory.GetFiles(dir, "*.png", SearchOption.AllDirectories))
				Assert.Equal((Screen.width, Screen.height), PngSize(File.ReadAllBytes(f)));
			Assert.Empty(Engine.Errors);
		}
		finally { Directory.Delete(dir, true); }
	}

	[Fact]
	public void CameraScreenshotSavesTheRenderTextureBesideTheDataFolder()
	{
		Play.FreshSave();
		Engine.Reset();
		string dir = TempDir(), dataPath = Application.dataPath;
		try
		{
			Application.dataPath = Directory.CreateDirectory(Path.Combine(dir, "Assets")).FullName;
			var camera = new GameObject("Main Camera").AddComponent<Camera>();
			camera.targetTexture = new RenderTexture(8, 4, 24);
			camera.targetTexture.SetPixel(0, 0, new Color32(255, 0, 0, 255));
			camera.targetTexture.SetPixel(7, 3, new Color32(0, 255, 0, 255));
			camera.gameObject.AddComponent<CameraScreenshot>().save();
			var png = File.ReadAllBytes(Path.Combine(dir, "SavedScreen.png"));
			Assert.Equal((8, 4), PngSize(png));
			Assert.Equal(new byte[] { 255, 0, 0 }, PngPixel(png, 0, 3));
			Assert.Equal(new byte[] { 0, 255, 0 }, PngPixel(png, 7, 0));
			Assert.Equal(new byte[] { 0, 0, 0 }, PngPixel(png, 3, 1));
		}
		finally { Application.dataPath = dataPath; Directory.Delete(dir, true); }
	}

	static GameObject Prefab(string name, params Type[] components)
	{
		Engine.CreatingAssets = true;
		try { return new GameObject(name, components); }
		finally { Engine.CreatingAssets = false; }
	}

	static Vector3[] Positions(Transform parent)
	{
		return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).position).ToArray();
	}

	[Fact]
	public void EnemySettingLaysOutEnemiesFromThePrefab()
	{
		Play.FreshSave();
		Engine.Reset();
		var setting = new GameObject("Enemies").AddComponent<EnemySetting>();
		setting.transform.position = new Vector3(10, 0, 5);
		foreach (var p in new[] { new Vector3(1, 0, 2), new Vector3(-3, 1, 4) })
			Build.Obj("Marker", setting.gameObject).transform.localPosition = p;
		setting.obj = Prefab("Enemy_Fighter", typeof(Unit_Enemy));
		setting.objDir = 90;
		setting.moveStartTime = 3;
		setting.pointMarkerID = 2;

		setting.enemySet();
		Assert.Equal(2, setting.transform.childCount);
		Assert.Equal(new Vector3(1, 0, 2), setting.transform.GetChild(0).localPosition);
		Assert.Equal(new Vector3(-3, 1, 4), setting.transform.GetChild(1).localPosition);
		foreach (Transform child in setting.transform)
		{
			Assert.Equal("Enemy_Fighter", child.name);
			Assert.Equal(270f, child.eulerAngles.y, 3);
			var enemy = child.GetComponent<Unit_Enemy>();
			Assert.Equal((3, 2), (enemy.moveStartTime, enemy.pointMarkerID));
		}

		setting.moveStartTime = 5;
		setting.pointMarkerID = 1;
		setting.enemyDataSet();
		foreach (Transform child in setting.transform)
			Assert.Equal((5, 1), (child.GetComponent<Unit_Enemy>().moveStartTime, child.GetComponent<Unit_Enemy>().pointMarkerID));

		// a 2 x 3 grid around the object, every other cell (the first left out) in alternate mode
		setting.xLength = 2;
		setting.zLength = 3;
		setting.alternateMode = true;
		setting.meshCombine();
		Assert.Equal(new[] { new Vector3(9, 0, 4), new Vector3(10, 0, 3), new Vector3(10, 0, 5) }, Positions(setting.transform));

		setting.deleteObjs();
		Assert.Equal(0, setting.transform.childCount);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RandomSettingScattersCopiesInsideItsBox()
	{
		Play.FreshSave();
		Engine.Reset();
		var setting = new GameObject("Rocks").AddComponent<RandomSetting>();
		setting.transform.position = new Vector3(5, 1, 0);
		setting.transform.localScale = new Vector3(4, 2, 6);
		setting.obj = Prefab("Rock");
		setting.length = 6;
		foreach (bool bottom in new[] { true, false })
		{
			setting.bottomTop = bottom;
			setting.meshCombine();
			Assert.Equal(6, setting.transform.childCount);
			foreach (Transform child in setting.transform)
			{
				Vector3 p = child.position;
				Assert.Equal("Rock", child.name);
				Assert.InRange(p.x, 3f, 7f);
				Assert.InRange(p.z, -3f, 3f);
				if (bottom) Assert.Equal(0f, p.y, 4); else Assert.InRange(p.y, 0f, 2f);
			}
		}
		setting.deleteObjs();
		Assert.Equal(0, setting.transform.childCount);
	}

	[Fact]
	public void StardustIsScatteredAsColouredQuadsThenCombinedIntoOneMesh()
	{
		Play.FreshSave();
		Engine.Reset();
		var box = new GameObject("Stardust");
		box.transform.position = new Vector3(0, 0, 20);
		box.transform.localScale = new Vector3(10, 2, 4);
		Build.Obj("Old", box);
		var material = new Material((Shader)null);
		var dust = box.AddComponent<StardustTest>();
		dust.length = 5;
		dust.sizeMin = dust.sizeMax = 0.5f;
		dust.eulerAngles = 30;
		dust.material = material;
		dust.meshCombine();
		Assert.Equal(5, box.transform.childCount);
		foreach (Transform child in box.transform)
		{
			Assert.InRange(child.position.x, -5f, 5f);
			Assert.InRange(child.position.y, -1f, 1f);
			Assert.InRange(child.position.z, 18f, 22f);
			Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), child.lossyScale);
			Assert.Equal(30f, child.eulerAngles.x, 3);
			var mesh = child.GetComponent<MeshFilter>().sharedMesh;
			Assert.Equal(4, mesh.vertices.Length);
			Assert.Single(mesh.colors32.Distinct());
			Assert.Same(material, child.GetComponent<Renderer>().sharedMaterial);
		}

		// the quads' corners, in the world, make the one mesh of the box
		var corners = box.transform.Cast<Transform>().SelectMany(c => c.GetComponent<MeshFilter>().sharedMesh.vertices.Select(c.TransformPoint)).ToArray();
		var colors = box.transform.Cast<Transform>().SelectMany(c => c.GetComponent<MeshFilter>().sharedMesh.colors32).ToArray();
		var combine = box.AddComponent<MeshCombine>();
		combine.material = material;
		combine.meshCombine();
		Assert.Equal(0, box.transform.childCount);
		var combined = box.GetComponent<MeshFilter>().sharedMesh;
		Assert.Equal(corners, combined.vertices.Select(box.transform.TransformPoint));
		Assert.Equal(colors, combined.colors32);
		Assert.Equal(new[] { 16, 17, 18, 17, 16, 19 }, combined.triangles.Skip(24));
		Assert.Equal(20, combined.normals.Length);
		Assert.Same(material, box.GetComponent<MeshRenderer>().sharedMaterial);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MeshTestShowsOneTileOfTheSheetAndMeshHideHidesTheMesh()
	{
		Play.FreshSave();
		Engine.Reset();
		var quad = GameObject.CreatePrimitive(PrimitiveType.Quad);
		var tile = quad.AddComponent<MeshTest>();
		tile.x = 1;
		tile.y = 0;
		tile.xLength = 4;
		tile.yLength = 2;
		tile.meshCombine();
		// tile (1, 0) counted from the top left: u 0.25 to 0.5, v 0.5 to 1, each corner on its vertex
		var mesh = quad.GetComponent<MeshFilter>().sharedMesh;
		for (int i = 0; i < 4; i++)
		{
			Vector3 v = mesh.vertices[i];
			Assert.Equal(0.25f + (v.x + 0.5f) * 0.25f, mesh.uv[i].x, 5);
			Assert.Equal(0.5f + (v.y + 0.5f) * 0.5f, mesh.uv[i].y, 5);
		}

		var hidden = GameObject.CreatePrimitive(PrimitiveType.Quad);
		hidden.AddComponent<MeshHide>();
		Assert.False(hidden.GetComponent<MeshRenderer>().enabled);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SoundPlaysOncePerNameUntilTheResetOfEveryOtherFrame()
	{
		Play.FreshSave();
		Engine.Reset();
		AudioSource gun = Build.Sound(Build.Obj("Gun"), "弾"), gun2 = Build.Sound(Build.Obj("Gun2"), "弾"), beam = Build.Sound(Build.Obj("Beam"), "ビーム");
		SoundPlay.resetPlaySEData();
		SoundPlay.resetPlaySEData();
		SoundPlay.playSE(gun);
		SoundPlay.playSE(gun2);
		SoundPlay.playSE(beam);
		SoundPlay.playSE(null);
		Assert.Equal((1, 0, 1), (gun.playCount, gun2.playCount, beam.playCount));

		// SceneBattle resets in each Update: a name plays again every other frame
		var played = new int[6];
		for (int frame = 0; frame < 6; frame++)
		{
			int before = gun.playCount;
			SoundPlay.resetPlaySEData();
			SoundPlay.playSE(gun);
			SoundPlay.playSE(gun);
			played[frame] = gun.playCount - before;
		}
		Assert.True(played.SequenceEqual(new[] { 1, 0, 1, 0, 1, 0 }) || played.SequenceEqual(new[] { 0, 1, 0, 1, 0, 1 }), string.Join(",", played));
	}

	[Fact]
	public void NumberCountTextCountsFromTheShownNumberToTheNewOne()
	{
		Play.FreshSave();
		Engine.Reset();
		var host = new Host(new StringWriter());
		var count = Build.Canvas().transform.Find("Money/Text").GetComponent<UI_NumberCountText>();
		var text = count.GetComponent<Text>();
		count.setNum(100);
		Assert.Equal("100", text.text);
		count.setNumEffect(500);
		host.Do("wait 0.2");
		int shown = int.Parse(text.text);
		Assert.InRange(shown, 101, 499);
		count.setNumEffect(200);
		host.Do("wait 0.1");
		Assert.InRange(int.Parse(text.text), 201, shown - 1);
		host.Do("wait 1");
		Assert.Equal("200", text.text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void UvScrollMovesTheTextureOffsetInZeroToOneAndFlipReversesIt()
	{
		Play.FreshSave();
		Engine.Reset();
		var host = new Host(new StringWriter());
		Material Scroll(string name, bool x, bool y)
		{
			var go = Build.Obj(name);
			Build.Renderer<MeshRenderer>(go);
			go.SetActive(false);
			var uv = go.AddComponent<Action_Roop_UvScroll>();
			uv.actionStart = true;
			uv.xMove = x;
			uv.yMove = y;
			uv.speed = 3;
			go.SetActive(true);
			return go.GetComponent<Renderer>().material;
		}
		Material sideways = Scroll("X", true, false), both = Scroll("XY", true, true);
		host.Do("wait 0.4");
		Assert.Equal(0.2f, sideways.GetTextureOffset("_MainTex").x, 3);
		Assert.Equal(0f, sideways.GetTextureOffset("_MainTex").y, 3);
		Assert.Equal(0.2f, both.GetTextureOffset("_MainTex").y, 3);

		var action = GameObject.Find("X").GetComponent<Action_Base>();
		action.switchMode(true);
		host.Do("wait 0.1");
		Assert.Equal(0.9f, sideways.GetTextureOffset("_MainTex").x, 3);
		action.off();
		host.Do("wait 0.1");
		Assert.Equal(0.9f, sideways.GetTextureOffset("_MainTex").x, 3);
		action.on();
		host.Do("wait 0.1");
		Assert.Equal(0.6f, sideways.GetTextureOffset("_MainTex").x, 3);
		Assert.Empty(Engine.Errors);
	}
}
