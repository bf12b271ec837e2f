/*
 * Exercises the capture tools, the layout helpers and the visual components, either in stage
 * scenes started through the host or on objects built directly. The tools write files beside
 * Application.dataPath, so each tool test points dataPath into a fresh temp folder and restores it
 * in finally. Written PNGs are checked by reading their size from the file's header. The component
 * tests call Engine.Reset and advance time with host waits, then check values derived from speed
 * and elapsed time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs T1-T3 (screen capture, camera screenshot, the editor's layout helpers) through the host's stage
// scenes, and the rules of the visual components (T4) that can break.
public class ToolsTests
{
	static string TempDir()
	{
		// A new Guid per call keeps runs apart, so each test starts with an empty folder and
		// deletes it afterwards.
		var dir = Path.Combine(Path.GetTempPath(), "spacegame-tools-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	// a stage scene started directly, the data folder in dir (the tools write beside it)
	static Host Stage(string dir, string scene = "Stage_001")
	{
		Play.FreshSave();
		// With dataPath at dir/Assets, the tools write next to it in dir, for example
		// dir/ScreenCapture or dir/SavedScreen.png.
		Application.dataPath = Path.Combine(dir, "Assets");
		return Play.Start(new StringWriter(), scene);
	}

	// width and height from the PNG's IHDR
	static (int, int) PngSize(string file)
	{
		var png = File.ReadAllBytes(file);
		// The first eight bytes must match the fixed header, and the first chunk's type must sit
		// at byte 12.
		Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png.Take(8));
		Assert.Equal("IHDR", System.Text.Encoding.ASCII.GetString(png, 12, 4));
		// The width and height are the four-byte big-endian values right after the chunk type, at
		// bytes 16 and 20.
		return (BigEndian(png, 16), BigEndian(png, 20));
	}

	static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }

	/// <summary>
	/// File names are sorted so the result can be compared with a fixed array regardless of
	/// directory order.
	/// </summary>
	static string[] Files(string dir) { return Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n).ToArray(); }

	// the stage camera's ScreenCapture: Q on, a frame, Q off; then set to start at once and stop after endFlame
	[Fact]
	public void ScreenCaptureOfAStageSavesFramesWhileQIsToggledOnAndStopsAfterEndFlame()
	{
		string dir = TempDir(), dataPath = Application.dataPath;
		try
		{
			// Each part gets its own subfolder so that its saved frames are counted apart from the
			// other part's.
			var host = Stage(Path.Combine(dir, "key"));
			host.Do("wait 0.1");
			Assert.Empty(Files(dir + "/key/ScreenCapture"));
			host.Do("key q");
			host.Do("wait 0.03");
			host.Do("key q");
			host.Do("wait 0.1");
			// One frame passes between the two Q presses, and two numbered frames are saved.
			Assert.Equal(new[] { "ScreenCapture_0.png", "ScreenCapture_1.png" }, Files(dir + "/key/ScreenCapture"));

			host = Stage(Path.Combine(dir, "start"));
			var atOnce = GameObject.Find("Main Camera/ScreenCapture").GetComponent<ScreenCapture>();
			atOnce.start = true;
			// When started at once with endFlame 2, frames 0 to 2 are saved, three files in all,
			// and then the capture object turns itself off.
			atOnce.endFlame = 2;
			host.Do("wait 0.2");
			Assert.False(atOnce.gameObject.activeSelf);
			Assert.Equal(new[] { "ScreenCapture_0.png", "ScreenCapture_1.png", "ScreenCapture_2.png" }, Files(dir + "/start/ScreenCapture"));
			// Every PNG from both parts must have the size of the screen.
			foreach (var f in Directory.GetFiles(dir, "*.png", SearchOption.AllDirectories)) Assert.Equal((Screen.width, Screen.height), PngSize(f));
			Assert.Empty(Engine.Errors);
		}
		finally { Application.dataPath = dataPath; Directory.Delete(dir, true); }
	}

	[Fact]
	public void CameraScreenshotOfAStageSavesTheScreenBesideTheDataFolder()
	{
		string dir = TempDir(), dataPath = Application.dataPath;
		try
		{
			Stage(dir).Do("ScreenshotCamera save");
			Assert.Equal((Screen.width, Screen.height), PngSize(Path.Combine(dir, "SavedScreen.png")));
			Assert.Empty(Engine.Errors);
		}
		finally { Application.dataPath = dataPath; Directory.Delete(dir, true); }
	}

	static Vector3[] Positions(Transform parent)
	{
		return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).position).ToArray();
	}

	// stage 10's squad: every other cell of EnemySetting's grid around its object; then its other buttons
	[Fact]
	public void EnemySettingLaysOutTheSquadOfStage10FromThePrefab()
	{
		Play.FreshSave();
		Play.Start(new StringWriter(), "Stage_010");
		var setting = GameObject.Find("Enemys/Squad").GetComponent<EnemySetting>();
		var cells = new[] { new Vector3(29, 0, -1), new Vector3(29, 0, 1) };
		// The squad is laid out from the prefab in two cells on either side of z 0 at x 29.
		Assert.Equal(cells, Positions(setting.transform));
		Assert.All(setting.transform.Cast<Transform>(), child => Assert.Equal("Unit_Enemy_Squid", child.name));

		// the copies' data set anew, then copies made again where they stand, turned by objDir, then deleted
		setting.moveStartTime = 5;
		setting.pointMarkerID = 1;
		// enemyDataSet copies moveStartTime and pointMarkerID into each existing child's
		// Unit_Enemy without moving it.
		setting.enemyDataSet();
		Assert.All(setting.transform.Cast<Transform>(), child => Assert.Equal((5, 1), (child.GetComponent<Unit_Enemy>().moveStartTime, child.GetComponent<Unit_Enemy>().pointMarkerID)));
		setting.objDir = 90;
		// enemySet rebuilds the copies in the same cells, now turned by objDir.
		setting.enemySet();
		Assert.Equal(cells, Positions(setting.transform));
		Assert.All(setting.transform.Cast<Transform>(), child => Assert.Equal(270f, child.eulerAngles.y, 3));
		// deleteObjs leaves the squad with no children.
		setting.deleteObjs();
		Assert.Equal(0, setting.transform.childCount);
		Assert.Empty(Engine.Errors);
	}

	// the stage's background: rocks by RandomSetting, stardust by StardustTest then MeshCombine, the planet's tile
	// by MeshTest, the hit area's mesh hidden by MeshHide
	[Fact]
	public void StageBackgroundIsMadeByTheLayoutHelpers()
	{
		Play.FreshSave();
		Play.Start(new StringWriter(), "Stage_001");
		var rocks = GameObject.Find("BG/Rocks").transform;
		// Twelve rocks are scattered in a box 70 wide and 40 deep, all at height -5.
		Assert.Equal(12, rocks.childCount);
		foreach (Transform rock in rocks)
		{
			Assert.Equal("Rock", rock.name);
			Assert.InRange(rock.position.x, -35f, 35f);
			Assert.InRange(rock.position.z, -20f, 20f);
			Assert.Equal(-5f, rock.position.y, 4);
		}

		var dust = GameObject.Find("BG/Stardust");
		// At start the stardust is a single combined mesh, with no child objects and four corners
		// for each of its 30 quads.
		Assert.Equal(0, dust.transform.childCount);
		Assert.Equal(30 * 4, dust.GetComponent<MeshFilter>().sharedMesh.vertices.Length);
		// the designer's buttons again: the quads, in the box, one colour each, then their corners in the one mesh
		dust.GetComponent<StardustTest>().meshCombine();
		// Calling meshCombine on StardustTest brings back the 30 child quads, each in its box and
		// of one colour.
		Assert.Equal(30, dust.transform.childCount);
		foreach (Transform quad in dust.transform)
		{
			Assert.InRange(quad.position.x, -30f, 30f);
			Assert.InRange(quad.position.y, -7f, -5f);
			Assert.Single(quad.GetComponent<MeshFilter>().sharedMesh.colors32.Distinct());
		}
		// The corners are taken in world space before combining, so they can be compared with the
		// combined mesh whatever the parent's transform.
		var corners = dust.transform.Cast<Transform>().SelectMany(c => c.GetComponent<MeshFilter>().sharedMesh.vertices.Select(c.TransformPoint)).ToArray();
		var colors = dust.transform.Cast<Transform>().SelectMany(c => c.GetComponent<MeshFilter>().sharedMesh.colors32).ToArray();
		dust.GetComponent<MeshCombine>().meshCombine();
		var combined = dust.GetComponent<MeshFilter>().sharedMesh;
		// Rounding to three decimals absorbs float error from the two transforms.
		Assert.Equal(corners.Select(Round), combined.vertices.Select(dust.transform.TransformPoint).Select(Round));
		Assert.Equal(colors, combined.colors32);
		// The fifth quad's six indices start at 24. Its corners start at 16, after four quads of
		// four corners each, which shows each quad's indices are offset by its place in the mesh.
		Assert.Equal(new[] { 16, 17, 18, 17, 16, 19 }, combined.triangles.Skip(24).Take(6));
		Assert.Same(dust.GetComponent<MeshCombine>().material, dust.GetComponent<MeshRenderer>().sharedMaterial);

		// tile (1, 0) of a 2 x 2 sheet, counted from the top left: u 0.5 to 1, v 0.5 to 1, each corner on its vertex
		var mesh = GameObject.Find("BG/Planet").GetComponent<MeshFilter>().sharedMesh;
		for (int i = 0; i < 4; i++)
		{
			// Vertex x runs from -0.5 to 0.5, so u runs from 0.5 to 1. For example, x -0.5 gives
			// 0.5 and x 0.5 gives 1; v follows y in the same way.
			Assert.Equal(0.5f + (mesh.vertices[i].x + 0.5f) * 0.5f, mesh.uv[i].x, 5);
			Assert.Equal(0.5f + (mesh.vertices[i].y + 0.5f) * 0.5f, mesh.uv[i].y, 5);
		}
		Assert.False(GameObject.Find("BG/HitArea").GetComponent<MeshRenderer>().enabled);
		Assert.Empty(Engine.Errors);
	}

	static Vector3 Round(Vector3 v) { return new Vector3((float)Math.Round(v.x, 3), (float)Math.Round(v.y, 3), (float)Math.Round(v.z, 3)); }

	[Fact]
	public void SoundPlaysOncePerNameUntilTheResetOfEveryOtherFrame()
	{
		Play.FreshSave();
		Engine.Reset();
		// Gun and Gun2 share one clip name, while Beam has its own.
		AudioSource gun = Build.Sound(Build.Obj("Gun"), "弾"), gun2 = Build.Sound(Build.Obj("Gun2"), "弾"), beam = Build.Sound(Build.Obj("Beam"), "ビーム");
		SoundPlay.resetPlaySEData();
		// Two resets in a row make sure one of them clears the played names, whatever phase the
		// reset is in.
		SoundPlay.resetPlaySEData();
		SoundPlay.playSE(gun);
		SoundPlay.playSE(gun2);
		SoundPlay.playSE(beam);
		// The second gun does not play because its name was already played. A null source plays
		// nothing.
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
		// Either phase is accepted, since it depends on how many resets have run before.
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
		// setNum shows its number at once, with no counting.
		count.setNum(100);
		Assert.Equal("100", text.text);
		count.setNumEffect(500);
		host.Do("wait 0.2");
		int shown = int.Parse(text.text);
		Assert.InRange(shown, 101, 499);
		count.setNumEffect(200);
		host.Do("wait 0.1");
		// A new target given during a count starts from the number shown, so the text now counts
		// down from shown toward 200.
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
			// The object is made inactive while the fields are set, then active again, so the
			// component starts with these settings.
			go.SetActive(false);
			var uv = go.AddComponent<Action_Roop_UvScroll>();
			uv.actionStart = true;
			uv.xMove = x;
			uv.yMove = y;
			// At speed 3, 0.4 s moves the offset by 1.2, which wraps to 0.2 in the range 0 to 1.
			// The y offset moves only when yMove is set.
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
		// Flipped, 0.1 s moves the offset by -0.3, from 0.2 to -0.1, which wraps to 0.9.
		Assert.Equal(0.9f, sideways.GetTextureOffset("_MainTex").x, 3);
		action.off();
		host.Do("wait 0.1");
		// While off, the offset stays where it is.
		Assert.Equal(0.9f, sideways.GetTextureOffset("_MainTex").x, 3);
		action.on();
		host.Do("wait 0.1");
		// Turned on again, it keeps the flipped direction: 0.9 less 0.3 is 0.6.
		Assert.Equal(0.6f, sideways.GetTextureOffset("_MainTex").x, 3);
		Assert.Empty(Engine.Errors);
	}
}
