// Stand-in for the Android expansion-file downloader: this machine plays the Android device, and the
// expansion folder is under persistentDataPath.
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
	public static bool RunningOnAndroid()
	{
		return true;
	}

	public static string GetExpansionFilePath()
	{
		return Path.Combine(Application.persistentDataPath, "obb");
	}

	public static string GetMainOBBPath(string expansionFilePath)
	{
		return GooglePlayDownloader.Existing(expansionFilePath, "main.obb");
	}

	public static string GetPatchOBBPath(string expansionFilePath)
	{
		return GooglePlayDownloader.Existing(expansionFilePath, "patch.obb");
	}

	/// <summary>
	/// The download: writes the main expansion file.
	/// </summary>
	public static void FetchOBB()
	{
		Directory.CreateDirectory(GooglePlayDownloader.GetExpansionFilePath());
		File.WriteAllText(Path.Combine(GooglePlayDownloader.GetExpansionFilePath(), "main.obb"), string.Empty);
	}

	private static string Existing(string expansionFilePath, string fileName)
	{
		string path = Path.Combine(expansionFilePath, fileName);
		return File.Exists(path) ? path : null;
	}
}
