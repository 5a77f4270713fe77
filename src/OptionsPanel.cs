/*
 * Options menu linking buttons to sound, code redemption, credits, replays and the
 * screen-recording mode. On enable it hides the more-games button, shows the recording controls
 * only where recording is supported, writes the version label and lays out the grid again. The
 * three recording-mode buttons store the chosen mode in GameState.Instance.RecordType. Modes that
 * need face-cam permission first request it and are settled in OnFaceCamRecordingPermission, after
 * which UpdateEveryplayRecordingButtons highlights the active mode.
 */
using Iddiction;
using System;
using UnityEngine;

public class OptionsPanel : MonoBehaviour
{
	public UIButton m_backButton;
	public UIButton m_redeemCodeButton;
	public UIButton m_creditsButton;
	public UIButton m_soundButton;
	public UIButton m_restorePurchasesButton;
	public UIButton m_moreGamesButton;
	public UIButton m_replaysButton;
	public UILabel m_versionLabel;
	public UIButton m_noFaceCamButton;
	public UIButton m_audioOnlyButton;
	public UIButton m_faceCamButton;
	public UIWidget m_everyplayContainer;
	/// <summary>
	/// Mode the player asked for while a permission request is pending, applied only if permission
	/// is granted.
	/// </summary>
	private GameState.EveryplayRecordType m_desiredRecordType;
	public UIGrid m_optionsGrid;
	private string m_fromPanel;

	public string FromPanel
	{
		set
		{
			this.m_fromPanel = value;
		}
	}

	private void Awake()
	{
		EventDelegate.Add(this.m_backButton.onClick, new EventDelegate.Callback(this.onBackButtonPressed));
		EventDelegate.Add(this.m_restorePurchasesButton.onClick, new EventDelegate.Callback(this.onRestorePurchasesPressed));
		EventDelegate.Add(this.m_redeemCodeButton.onClick, new EventDelegate.Callback(this.onRedeemCodeButtonPressed));
		EventDelegate.Add(this.m_creditsButton.onClick, new EventDelegate.Callback(this.onCreditsButtonPressed));
		EventDelegate.Add(this.m_soundButton.onClick, new EventDelegate.Callback(this.onSoundButtonPressed));
		EventDelegate.Add(this.m_moreGamesButton.onClick, new EventDelegate.Callback(this.onMoreGamesButtonPressed));
		// The replay and recording-mode buttons may be unassigned in the prefab, so each is wired
		// only when present.
		if (this.m_replaysButton != null)
		{
			EventDelegate.Add(this.m_replaysButton.onClick, new EventDelegate.Callback(this.onReplaysButtonPressed));
		}
		if (this.m_audioOnlyButton != null)
		{
			EventDelegate.Add(this.m_audioOnlyButton.onClick, new EventDelegate.Callback(this.onAudioOnlyButtonPressed));
		}
		if (this.m_noFaceCamButton != null)
		{
			EventDelegate.Add(this.m_noFaceCamButton.onClick, new EventDelegate.Callback(this.onNoFaceCamButtonPressed));
		}
		if (this.m_faceCamButton != null)
		{
			EventDelegate.Add(this.m_faceCamButton.onClick, new EventDelegate.Callback(this.onFaceCamButtonPressed));
		}
		// Subscribed once in Awake rather than in OnEnable, so permission results still reach this
		// handler while the panel is inactive.
		Everyplay.FaceCamRecordingPermission += new Everyplay.FaceCamRecordingPermissionDelegate(this.OnFaceCamRecordingPermission);
	}

	private void OnEnable()
	{
		this.m_moreGamesButton.gameObject.SetActive(false);
		if (this.m_everyplayContainer != null)
		{
			this.m_everyplayContainer.gameObject.SetActive(Everyplay.IsRecordingSupported());
		}
		// Produces text such as "Version <app version>:<build number>".
		this.m_versionLabel.text = "Version " + F84PlatformUtilities.GetAppVersion() + ":" + F84PlatformUtilities.GetAppBuildNumber();
		this.m_optionsGrid.Reposition();
		// Reset on every open, so a permission answer that arrives after reopening resolves to
		// NoFaceCam.
		this.m_desiredRecordType = GameState.EveryplayRecordType.NoFaceCam;
		this.UpdateEveryplayRecordingButtons();
	}

	private void OnFaceCamRecordingPermission(bool granted)
	{
		// A denied request falls back to NoFaceCam, whatever mode was asked for.
		if (!granted)
		{
			GameState.Instance.RecordType = GameState.EveryplayRecordType.NoFaceCam;
		}
		else
		{
			GameState.Instance.RecordType = this.m_desiredRecordType;
		}
		this.UpdateEveryplayRecordingButtons();
	}

	private void UpdateEveryplayRecordingButtons()
	{
		// Highlighting needs all three buttons and is skipped if any is missing.
		if (this.m_faceCamButton == null || this.m_audioOnlyButton == null || this.m_noFaceCamButton == null)
		{
			return;
		}
		// The active mode's button is tinted white, and the others get black with a near-zero
		// alpha.
		this.SetAllButtonColors(this.m_faceCamButton, (GameState.Instance.RecordType != GameState.EveryplayRecordType.FaceCam) ? new Color(0f, 0f, 0f, 0.003921569f) : Color.white);
		this.SetAllButtonColors(this.m_audioOnlyButton, (GameState.Instance.RecordType != GameState.EveryplayRecordType.AudioOnly) ? new Color(0f, 0f, 0f, 0.003921569f) : Color.white);
		this.SetAllButtonColors(this.m_noFaceCamButton, (GameState.Instance.RecordType != GameState.EveryplayRecordType.NoFaceCam) ? new Color(0f, 0f, 0f, 0.003921569f) : Color.white);
	}

	/// <summary>
	/// Every state gets the same color so the tint holds when the button is hovered, pressed or
	/// disabled, and UpdateColor(true) applies it immediately.
	/// </summary>
	private void SetAllButtonColors(UIButton button, Color color)
	{
		button.defaultColor = color;
		button.hover = color;
		button.pressed = color;
		button.disabledColor = color;
		button.UpdateColor(true);
	}

	private void onNoFaceCamButtonPressed()
	{
		GameState.Instance.RecordType = GameState.EveryplayRecordType.NoFaceCam;
		this.UpdateEveryplayRecordingButtons();
	}

	private void onAudioOnlyButtonPressed()
	{
		// Where face-cam audio is unsupported the press does nothing, and the current mode stays.
		if (!Everyplay.FaceCamIsAudioRecordingSupported())
		{
			return;
		}
		this.m_desiredRecordType = GameState.EveryplayRecordType.AudioOnly;
		// Without permission the mode is applied later by OnFaceCamRecordingPermission; with
		// permission it is applied here at once.
		if (!Everyplay.FaceCamIsRecordingPermissionGranted())
		{
			Everyplay.FaceCamRequestRecordingPermission();
		}
		else
		{
			GameState.Instance.RecordType = this.m_desiredRecordType;
			this.UpdateEveryplayRecordingButtons();
		}
	}

	private void onFaceCamButtonPressed()
	{
		if (!Everyplay.FaceCamIsVideoRecordingSupported())
		{
			return;
		}
		this.m_desiredRecordType = GameState.EveryplayRecordType.FaceCam;
		if (!Everyplay.FaceCamIsRecordingPermissionGranted())
		{
			Everyplay.FaceCamRequestRecordingPermission();
		}
		else
		{
			GameState.Instance.RecordType = this.m_desiredRecordType;
			this.UpdateEveryplayRecordingButtons();
		}
	}

	private void onBackButtonPressed()
	{
		PanelManager.Instance.RemovePanel(base.gameObject);
		SfxLibrary.Instance.OnUiBack();
	}

	private void onRedeemCodeButtonPressed()
	{
		PanelManager.Instance.SwitchPanel(base.gameObject, "RedeemCodePanel");
		SfxLibrary.Instance.OnUiConfirm();
	}

	private void onCreditsButtonPressed()
	{
		PanelManager.Instance.SwitchPanel(base.gameObject, "CreditsPanel");
		SfxLibrary.Instance.OnUiConfirm();
	}

	private void onSoundButtonPressed()
	{
		SfxLibrary.Instance.OnUiConfirm();
	}

	private void onReplaysButtonPressed()
	{
		Everyplay.Show();
	}

	private void onRestorePurchasesPressed()
	{
		// Toggles a HotspotDebugScreen on this object: the first press adds the component, and
		// later presses flip its enabled flag.
		HotspotDebugScreen hotspotDebugScreen = base.gameObject.GetComponent<HotspotDebugScreen>();
		if (hotspotDebugScreen == null)
		{
			base.gameObject.AddComponent<HotspotDebugScreen>();
		}
		else
		{
			hotspotDebugScreen.enabled = !hotspotDebugScreen.enabled;
		}
		SfxLibrary.Instance.OnUiConfirm();
	}

	private void onMoreGamesButtonPressed()
	{
		SfxLibrary.Instance.OnUiConfirm();
		Xplode.PresentPromotion("HeroCommand", null, null);
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			this.onBackButtonPressed();
		}
	}
}
