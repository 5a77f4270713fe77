/*
 * In-game pause menu that pauses screen recording while shown and resumes it when hidden. Resume
 * and quit both notify the optional OnClose handler, passing true or false for whether gameplay
 * continues. Resume returns to the gameplay panel. Quit tears down the mission scene, restores the
 * title music, and stops any recording and face-cam session.
 */
using System;
using UnityEngine;

public class PausePanel : MonoBehaviour
{
	public PausePanel.CloseHandler OnClose;
	public UIButton m_resumeButton;
	public UIButton m_quitButton;

	private void Awake()
	{
		// Set replaces any click delegates already on the buttons, leaving only these handlers.
		EventDelegate.Set(this.m_resumeButton.onClick, new EventDelegate.Callback(this.OnResumeButtonPressed));
		EventDelegate.Set(this.m_quitButton.onClick, new EventDelegate.Callback(this.OnQuitButtonPressed));
	}

	private void OnEnable()
	{
		if (Everyplay.IsRecording())
		{
			Everyplay.PauseRecording();
		}
	}

	private void OnDisable()
	{
		// Only resumes a recording that is paused, matching the pause done in OnEnable.
		if (Everyplay.IsPaused())
		{
			Everyplay.ResumeRecording();
		}
	}

	private void OnResumeButtonPressed()
	{
		if (this.OnClose != null)
		{
			this.OnClose(this, true);
		}
		PanelManager.Instance.SwitchPanel(base.gameObject, "GameplayPanel");
		SfxLibrary.Instance.OnUiConfirm();
	}

	private void OnQuitButtonPressed()
	{
		if (this.OnClose != null)
		{
			this.OnClose(this, false);
		}
		// Same teardown order as the mission recap: clear pools, load the empty scene, unload
		// assets and collect, then switch panels.
		ResourceFactory.ClearPools();
		LoadManager.Instance.LoadLevel("EmptyScene");
		Resources.UnloadUnusedAssets();
		GC.Collect();
		PanelManager.Instance.SwitchPanel(base.gameObject, "HeroCommandPanel");
		SfxLibrary.Instance.PlayTitleMusic();
		SfxLibrary.Instance.CleanupEndMission();
		SfxLibrary.Instance.OnUiBack();
		if (Everyplay.IsRecording())
		{
			Everyplay.StopRecording();
		}
		if (Everyplay.FaceCamIsSessionRunning())
		{
			Everyplay.FaceCamStopSession();
		}
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape resumes play instead of quitting.
			this.OnResumeButtonPressed();
		}
	}

	public delegate void CloseHandler(PausePanel pausePanel, bool resumeGameplay = true);
}
