// Test helper: runs the game as the program does (the example host), on a save of the test's own.
using System.IO;
using UnityEngine;

public static class Play
{
	public static readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "spacegame-tests-playerprefs.txt");

	// an empty save, as on a machine that never ran the game
	public static void FreshSave()
	{
		// Set before the delete, so the save deleted is the one at PrefsPath.
		PlayerPrefs.FilePath = PrefsPath;
		DataSave.deleteSaveData();
		Common.setInitFlag(false);
	}

	// the player started on the scene (the save kept as it is); the output goes to the writer
	public static Host Start(StringWriter output, string scene = "Name")
	{
		// Set again here, so a Start without FreshSave still reads the tests' own file.
		PlayerPrefs.FilePath = PrefsPath;
		var host = new Host(output);
		host.Start(scene);
		return host;
	}
}
