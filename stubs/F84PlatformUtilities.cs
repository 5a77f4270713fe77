// Stand-in for the platform utilities plug-in: the game's version and build number, from the game
// assembly's version (major.minor, then build).
using System;

public static class F84PlatformUtilities
{
	private static Version s_version = typeof(F84PlatformUtilities).Assembly.GetName().Version;

	public static string GetAppVersion()
	{
		return F84PlatformUtilities.s_version.Major + "." + F84PlatformUtilities.s_version.Minor;
	}

	public static string GetAppBuildNumber()
	{
		return F84PlatformUtilities.s_version.Build.ToString();
	}
}
