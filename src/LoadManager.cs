using System.Collections;
using UnityEngine;

/// <summary>
/// Loads levels; an asynchronous load reports its progress each frame, then its completion.
/// </summary>
public class LoadManager : MonoBehaviour
{
	public delegate void LoadManagerHandler(float progress);

	/// <summary>
	/// Static events outlive any instance; a listener stays subscribed until it is removed.
	/// </summary>
	public static event LoadManager.LoadManagerHandler OnLoadUpdated;
	public static event LoadManager.LoadManagerHandler OnLoadCompleted;
	private static LoadManager m_instance;

	public static LoadManager Instance
	{
		get
		{
			return LoadManager.m_instance;
		}
	}

	private void Awake()
	{
		LoadManager.m_instance = this;
	}

	public void LoadLevel(string levelName)
	{
		// Synchronous; raises neither event.
		Application.LoadLevel(levelName);
	}

	public void LoadLevelAsync(string levelName)
	{
		base.StartCoroutine(this.LoadAsync(levelName));
	}

	private IEnumerator LoadAsync(string levelName)
	{
		AsyncOperation operation = Application.LoadLevelAsync(levelName);
		// A load that is done at once reports no progress, only its completion.
		while (!operation.isDone)
		{
			if (LoadManager.OnLoadUpdated != null)
			{
				LoadManager.OnLoadUpdated(operation.progress);
			}
			yield return null;
		}
		if (LoadManager.OnLoadCompleted != null)
		{
			LoadManager.OnLoadCompleted(operation.progress);
		}
	}
}
