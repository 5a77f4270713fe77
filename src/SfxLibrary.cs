using UnityEngine;

/// <summary>
/// Plays the interface sounds and the title music.
/// </summary>
public class SfxLibrary : MonoBehaviour
{
	/// <summary>
	/// Scenes gives each source a child of its own and each clip a placeholder.
	/// </summary>
	[SerializeField]
	private AudioSource m_musicSource;
	[SerializeField]
	private AudioSource m_sfxSource;
	[SerializeField]
	private AudioClip m_titleMusic;
	[SerializeField]
	private AudioClip m_uiConfirm;
	[SerializeField]
	private AudioClip m_uiBack;
	[SerializeField]
	private AudioClip m_uiDeny;
	[SerializeField]
	private AudioClip m_uiUnlockSkill;
	[SerializeField]
	private AudioClip m_uiUnlockUpgrade;
	private static SfxLibrary m_instance;

	public static SfxLibrary Instance
	{
		get
		{
			return SfxLibrary.m_instance;
		}
	}

	private void Awake()
	{
		SfxLibrary.m_instance = this;
	}

	public void OnUiConfirm()
	{
		this.m_sfxSource.PlayOneShot(this.m_uiConfirm);
	}

	public void OnUiBack()
	{
		this.m_sfxSource.PlayOneShot(this.m_uiBack);
	}

	public void OnUiDeny()
	{
		this.m_sfxSource.PlayOneShot(this.m_uiDeny);
	}

	public void OnUiUnlockSkill()
	{
		this.m_sfxSource.PlayOneShot(this.m_uiUnlockSkill);
	}

	public void OnUiUnlockUpgrade()
	{
		this.m_sfxSource.PlayOneShot(this.m_uiUnlockUpgrade);
	}

	public void PlayTitleMusic()
	{
		this.m_musicSource.clip = this.m_titleMusic;
		// Replaces whatever clip the music source held, and loops until it is stopped.
		this.m_musicSource.loop = true;
		this.m_musicSource.Play();
	}

	/// <summary>
	/// Stops the sounds a mission left playing.
	/// </summary>
	public void CleanupEndMission()
	{
		// Stops only the effects source; title music on the music source keeps playing.
		this.m_sfxSource.Stop();
	}
}
