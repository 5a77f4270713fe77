/*
 * Boot screen that loads the UI scene asynchronously behind a progress bar. On Android it first
 * checks for the main expansion file: if it is missing, it shows the download panel and starts
 * loading from that panel's callback; otherwise it starts loading at once. LoadStart waits for the
 * file and for the cache, subscribes to completion and begins the async load, while progress
 * events fill the bar as long as the panel is enabled. On completion the screen stays up for at
 * least m_minLoadTime seconds before a transition hides the root.
 */
using System.Collections;
using System.Diagnostics;
using UnityEngine;

public class SplashPanel : MonoBehaviour
{
	public const string AssetsBaseURL = "https://s3.amazonaws.com/herocommand/";

	public const string AssetsConfigFile = "herocommand.txt";

	public GameObject m_root;

	public UIProgressBar m_progressBar;

	public ObbDownloadPanel m_ObbDownloadPanel;

	private float m_loadStartTime;

	public float m_minLoadTime = 3f;

	private void Start()
	{
		UnityEngine.Debug.Log("SplashPanel.Start()");
		// Off Android, or when no expansion path is reported, nothing in this method starts
		// LoadStart.
		if (GooglePlayDownloader.RunningOnAndroid())
		{
			UnityEngine.Debug.Log("Google Play Downloader is running on Android");
			string expansionFilePath = GooglePlayDownloader.GetExpansionFilePath();
			UnityEngine.Debug.Log("Expansion file path: " + expansionFilePath);
			if (expansionFilePath != null)
			{
				string mainOBBPath = GooglePlayDownloader.GetMainOBBPath(expansionFilePath);
				if (mainOBBPath == null)
				{
					this.m_ObbDownloadPanel.gameObject.SetActive(true);
					this.m_ObbDownloadPanel.OnComplete = delegate
					{
						base.StartCoroutine(this.LoadStart());
					};
				}
				else
				{
					UnityEngine.Debug.Log("Main path exists. Starting load");
					base.StartCoroutine(this.LoadStart());
				}
			}
		}
	}

	private IEnumerator LoadStart()
	{
		UnityEngine.Debug.Log("SplashPanel.LoadStart()");
		yield return null;
		if (GooglePlayDownloader.RunningOnAndroid())
		{
			string expansionFilePath = GooglePlayDownloader.GetExpansionFilePath();
			string mainPath = GooglePlayDownloader.GetMainOBBPath(expansionFilePath);
			GooglePlayDownloader.GetPatchOBBPath(expansionFilePath);
			// Polls every half second, with no time limit, until the main file appears.
			while (mainPath == null)
			{
				yield return new WaitForSeconds(0.5f);
				UnityEngine.Debug.Log("In while loop, searching for main obb path");
				mainPath = GooglePlayDownloader.GetMainOBBPath(expansionFilePath);
			}
		}
		// Timing starts after the file wait, so download time does not count toward the minimum
		// display time.
		this.m_loadStartTime = Time.realtimeSinceStartup;
		while (!Caching.ready)
		{
			yield return null;
		}
		LoadManager.OnLoadCompleted += new LoadManager.LoadManagerHandler(this.OnLoadCompleted);
		UnityEngine.Debug.Log("Can load: " + Application.CanStreamedLevelBeLoaded(this.GetUiSceneName()));
		LoadManager.Instance.LoadLevelAsync(this.GetUiSceneName());
	}

	private string GetUiSceneName()
	{
		return "UIScene";
	}

	private void OnEnable()
	{
		LoadManager.OnLoadUpdated += new LoadManager.LoadManagerHandler(this.OnLoadUpdated);
	}

	private void OnDisable()
	{
		LoadManager.OnLoadUpdated -= new LoadManager.LoadManagerHandler(this.OnLoadUpdated);
	}

	private void OnLoadUpdated(float progress)
	{
		this.m_progressBar.value = progress;
	}

	private void OnLoadCompleted(float progress)
	{
		this.m_progressBar.value = progress;
		// Unsubscribing here makes the completion handler run only once for each subscription made
		// in LoadStart.
		LoadManager.OnLoadCompleted -= new LoadManager.LoadManagerHandler(this.OnLoadCompleted);
		float loadTime = Time.realtimeSinceStartup - this.m_loadStartTime;
		// For example, with the default 3 seconds, a load that takes 1.2 seconds schedules Exit
		// 1.8 seconds later, and one that takes 4 seconds exits at once.
		if (loadTime >= this.m_minLoadTime)
		{
			this.Exit();
		}
		else
		{
			base.Invoke("Exit", this.m_minLoadTime - loadTime);
		}
	}

	private void Exit()
	{
		// The root is deactivated from the transition's callback rather than directly.
		TransitionPanel.Instance.Enter(delegate
		{
			this.m_root.SetActive(false);
		}, null, 0f);
	}
}
