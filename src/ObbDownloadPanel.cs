/*
 * Prompt for fetching expansion files through the Google Play downloader. Download disables both
 * buttons and runs DownloadObbs, which starts the fetch, waits a quarter second, calls the
 * optional OnComplete callback and hides the panel. Ignore or Escape quits the application.
 */
using System;
using System.Collections;
using UnityEngine;

public class ObbDownloadPanel : MonoBehaviour
{
	[SerializeField]
	private UIButton m_downloadButton;
	[SerializeField]
	private UIButton m_ignoreButton;
	private Action m_onComplete;

	public Action OnComplete
	{
		get
		{
			return this.m_onComplete;
		}
		set
		{
			this.m_onComplete = value;
		}
	}

	private void Awake()
	{
		EventDelegate.Add(this.m_downloadButton.onClick, new EventDelegate.Callback(this.OnDownloadButtonPressed));
		EventDelegate.Add(this.m_ignoreButton.onClick, new EventDelegate.Callback(this.OnIgnoreButtonPressed));
	}

	public IEnumerator DownloadObbs()
	{
		GooglePlayDownloader.FetchOBB();
		// The callback fires after this fixed wait, not when the fetch ends, which is why
		// SplashPanel's LoadStart keeps polling for the main file.
		yield return new WaitForSeconds(0.25f);
		if (this.m_onComplete != null)
		{
			this.m_onComplete();
		}
		base.gameObject.SetActive(false);
	}

	private void OnDownloadButtonPressed()
	{
		// Disabling both buttons stops the coroutine from being started a second time.
		this.m_downloadButton.isEnabled = false;
		this.m_ignoreButton.isEnabled = false;
		base.StartCoroutine("DownloadObbs");
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}

	private void OnIgnoreButtonPressed()
	{
		base.gameObject.SetActive(false);
		Application.Quit();
	}
}
