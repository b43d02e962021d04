// Stand-in for the Google Play expansion-file plug-in (not its code): the expansion folder is under
// persistentDataPath, and FetchOBB, the store's download, writes the main file there.
using System.IO;
using System.Linq;
using UnityEngine;

public static class GooglePlayDownloader
{
	public static bool RunningOnAndroid() { return Application.platform == RuntimePlatform.Android; }

	public static string GetExpansionFilePath() { return Path.Combine(Application.persistentDataPath, "obb"); }

	public static string GetMainOBBPath(string expansionFilePath) { return Find(expansionFilePath, "main.*.obb"); }
	public static string GetPatchOBBPath(string expansionFilePath) { return Find(expansionFilePath, "patch.*.obb"); }

	static string Find(string folder, string pattern)
	{
		return Directory.Exists(folder) ? Directory.GetFiles(folder, pattern).FirstOrDefault() : null;
	}

	public static void FetchOBB()
	{
		string folder = GetExpansionFilePath();
		Directory.CreateDirectory(folder);
		File.WriteAllText(Path.Combine(folder, "main.1.game.obb"), "expansion");
	}
}
