using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scenes that the example builds, as a player would, one job after another.
/// </summary>
public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts from this setup.
	/// </summary>
	public GameTests()
	{
		// Numbers format as "+12,500" whatever the machine's culture.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// A fresh directory for each test, so the registration files start absent.
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		// The Everyplay flags are static and would keep a previous test's values.
		Everyplay.recordingSupported = Everyplay.audioRecordingSupported = Everyplay.videoRecordingSupported = Everyplay.userGrantsPermission = true;
		Everyplay.permissionGranted = Everyplay.recording = Everyplay.paused = Everyplay.faceCamSessionRunning = false;
		// The redeem test expects no selection before a field is full.
		UICamera.selectedObject = null;
		// Last, so the splash is built with the setup above in place.
		Scenes.Start();
	}

	private static void Wait(float seconds)
	{
		// Steps of 0.1 s while more than 0.05 s remains, which absorbs float drift: Wait(1f) takes
		// 10 steps, Wait(0.2f) two, and anything up to 0.05 s none.
		for (float left = seconds; left > 0.05f; left -= 0.1f)
		{
			Player.Step(0.1f);
		}
	}

	private static T Get<T>(string path) where T : Component
	{
		// Throws a NullReferenceException when the path finds nothing.
		return Scenes.Find(path).GetComponent<T>();
	}

	private static string Text(string path)
	{
		return Get<UILabel>(path).text;
	}

	private static bool Shown(string path)
	{
		return Scenes.Find(path).activeInHierarchy;
	}

	private static void Click(string path)
	{
		Get<UIButton>(path).OnClick();
		// One frame after the click, so effects that wait for an update are seen.
		Player.Step(0.1f);
	}

	private static void Type(string path, string text)
	{
		Get<UIInput>(path).value = text;
		Player.Step(0.1f);
	}

	/// <summary>
	/// The menu scene, loaded as the splash would, with the main menu switched to the panel.
	/// </summary>
	private static void Open(string panel)
	{
		// Loads the menu only when no level is loaded yet; tests that change the tracker first
		// load it themselves.
		if (Application.loadedLevelName == null)
		{
			Application.LoadLevel("UIScene");
		}
		PanelManager.Instance.SwitchPanel(Scenes.Find("HeroCommandPanel"), panel);
		Player.Step(0.1f);
	}

	private static void Reopen(string panel)
	{
		// Removing first makes the panel be shown anew, which the tests of reset fields and
		// duplicates need.
		PanelManager.Instance.RemovePanel(Scenes.Find(panel));
		Open(panel);
	}

	[Fact]
	public void LogoFadesInAndShowsTheLoadingSplashAfterItsWait()
	{
		Wait(1f);
		Assert.Equal(1f, Get<UITweener>("SplashLogoPanel/m_alphaTween").tweenFactor);
		Wait(1.5f);
		Assert.True(Shown("SplashLogoPanel"));
		Wait(1f);
		Assert.False(Shown("SplashLogoPanel"));
		Assert.True(Shown("SplashPanel"));
	}

	[Fact]
	public void LogoIgnoresATapBeforeItHasFadedInAndLeavesOnceOnALaterTap()
	{
		// A tap before the fade-in ends is ignored.
		Input.PressMouseButton(0);
		Wait(1.5f);
		UITweener tween = Get<UITweener>("SplashLogoPanel/m_alphaTween");
		Assert.Equal(1f, tween.tweenFactor);
		Input.PressMouseButton(0);
		Wait(0.5f);
		Assert.InRange(tween.tweenFactor, 0.4f, 0.6f);
		Wait(0.6f);
		Assert.True(Shown("SplashPanel"));
		Wait(1f);
		Assert.Equal(0f, tween.tweenFactor);
	}

	[Fact]
	public void LoadingSplashWaitsForTheDownloadLoadsTheMenuAndStaysForItsMinimumTime()
	{
		Wait(3.5f);
		Assert.True(Shown("ObbDownloadPanel"));
		Assert.Null(Application.loadedLevelName);
		Click("ObbDownloadPanel/m_downloadButton");
		Wait(0.6f);
		Assert.InRange(Get<UIProgressBar>("SplashPanel/m_progressBar").value, 0.2f, 0.8f);
		Wait(2.5f);
		Assert.Equal(1f, Get<UIProgressBar>("SplashPanel/m_progressBar").value);
		Assert.True(Shown("HeroCommandPanel"));
		Assert.True(Shown("SplashPanel"));
		Wait(2f);
		Assert.False(Shown("SplashPanel"));
		Assert.InRange(Get<UITweener>("TransitionPanel/m_overlayTween").tweenFactor, 0.1f, 1f);
	}

	[Fact]
	public void LoadingSplashWithTheExpansionFileLoadsWithoutThePrompt()
	{
		// With the expansion file present, the splash loads the menu without the prompt.
		GooglePlayDownloader.FetchOBB();
		Wait(4f);
		Assert.True(Shown("SplashPanel"));
		Assert.False(Shown("ObbDownloadPanel"));
		Assert.Equal("UIScene", Application.loadedLevelName);
	}

	[Fact]
	public void DownloadDisablesBothButtonsFetchesAndHidesAfterAQuarterSecond()
	{
		Wait(3.5f);
		Click("ObbDownloadPanel/m_downloadButton");
		Assert.False(Get<UIButton>("ObbDownloadPanel/m_downloadButton").isEnabled);
		Assert.False(Get<UIButton>("ObbDownloadPanel/m_ignoreButton").isEnabled);
		Assert.NotNull(GooglePlayDownloader.GetMainOBBPath(GooglePlayDownloader.GetExpansionFilePath()));
		Assert.True(Shown("ObbDownloadPanel"));
		Wait(0.2f);
		Assert.False(Shown("ObbDownloadPanel"));
	}

	[Fact]
	public void DownloadPromptQuitsOnIgnoreOrBack()
	{
		Wait(3.5f);
		Click("ObbDownloadPanel/m_ignoreButton");
		Assert.True(Application.isQuitting);
		Assert.False(Shown("ObbDownloadPanel"));
		// Rebuilds everything to try the back key on a fresh prompt.
		Scenes.Start();
		Wait(3.5f);
		Input.Press(KeyCode.Escape);
		Wait(0.1f);
		Assert.True(Application.isQuitting);
	}

	[Fact]
	public void OptionsShowTheVersionAndReachEachEntry()
	{
		Open("OptionsPanel");
		Assert.Equal("Version 1.2:34", Text("OptionsPanel/m_versionLabel"));
		Click("OptionsPanel/m_restorePurchasesButton");
		Assert.True(Get<HotspotDebugScreen>("OptionsPanel").enabled);
		Click("OptionsPanel/m_restorePurchasesButton");
		Assert.False(Get<HotspotDebugScreen>("OptionsPanel").enabled);
		Click("OptionsPanel/m_faceCamButton");
		Assert.Equal(GameState.EveryplayRecordType.FaceCam, GameState.Instance.RecordType);
		Assert.Equal(Color.white, Get<UIButton>("OptionsPanel/m_faceCamButton").color);
		Assert.NotEqual(Color.white, Get<UIButton>("OptionsPanel/m_noFaceCamButton").color);
		Click("OptionsPanel/m_creditsButton");
		Assert.True(Shown("CreditsPanel"));
		Assert.False(Shown("OptionsPanel"));
		Open("OptionsPanel");
		Click("OptionsPanel/m_redeemCodeButton");
		Assert.True(Shown("RedeemCodePanel"));
		Open("OptionsPanel");
		Click("OptionsPanel/m_backButton");
		Assert.False(Shown("OptionsPanel"));
	}

	[Fact]
	public void OptionsRecordTypeFallsBackOnARefusalAndIgnoresWhatTheDeviceLacks()
	{
		Open("OptionsPanel");
		Click("OptionsPanel/m_audioOnlyButton");
		Everyplay.videoRecordingSupported = false;
		Click("OptionsPanel/m_faceCamButton");
		Assert.Equal(GameState.EveryplayRecordType.AudioOnly, GameState.Instance.RecordType);
		Everyplay.videoRecordingSupported = true;
		Everyplay.permissionGranted = Everyplay.userGrantsPermission = false;
		Click("OptionsPanel/m_faceCamButton");
		Assert.Equal(GameState.EveryplayRecordType.NoFaceCam, GameState.Instance.RecordType);
		Everyplay.audioRecordingSupported = false;
		Everyplay.permissionGranted = true;
		Click("OptionsPanel/m_audioOnlyButton");
		Assert.Equal(GameState.EveryplayRecordType.NoFaceCam, GameState.Instance.RecordType);
	}

	[Fact]
	public void RedeemShowsTheUnlockCodeThenRefusesItAgainAndAnUnknownCode()
	{
		// Port 0 lets the system pick a free port, released at once for the redeem server.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		RedeemServer.Start(address + "/");
		// Process-wide, so it stays set for later tests.
		Environment.SetEnvironmentVariable("WWW_BASE_URL", address);
		Open("RedeemCodePanel");
		Type("RedeemCodePanel/m_inputFields0", "ABCD");
		Type("RedeemCodePanel/m_inputFields1", "1234");
		Type("RedeemCodePanel/m_inputFields2", "EFGH");
		Click("RedeemCodePanel/m_redeemButton");
		Assert.Equal("HERO-SHIELDS-500", Text("RedeemCodePanel/m_responseLabel"));
		Click("RedeemCodePanel/m_redeemButton");
		Assert.Equal("Code has already been redeemed", Text("RedeemCodePanel/m_responseLabel"));
		Type("RedeemCodePanel/m_inputFields2", "EFGX");
		Click("RedeemCodePanel/m_redeemButton");
		Assert.Equal("Invalid code", Text("RedeemCodePanel/m_responseLabel"));
		Click("RedeemCodePanel/m_backButton");
		Assert.True(Shown("OptionsPanel"));
	}

	[Fact]
	public void RedeemIsEnabledOnlyForAFullCodeAndAFullFieldMovesTheSelectionOn()
	{
		Open("RedeemCodePanel");
		UIButton redeemButton = Get<UIButton>("RedeemCodePanel/m_redeemButton");
		Assert.False(redeemButton.isEnabled);
		Type("RedeemCodePanel/m_inputFields0", "ABC");
		Assert.Null(UICamera.selectedObject);
		Type("RedeemCodePanel/m_inputFields0", "ABCD");
		Assert.Equal(Scenes.Find("RedeemCodePanel/m_inputFields1"), UICamera.selectedObject);
		Type("RedeemCodePanel/m_inputFields1", "1234");
		Assert.False(redeemButton.isEnabled);
		// Six characters into the last field: the limit keeps four and the selection stays where
		// it is.
		Type("RedeemCodePanel/m_inputFields2", "EFGHIJ");
		Assert.Equal(Scenes.Find("RedeemCodePanel/m_inputFields2"), UICamera.selectedObject);
		Assert.True(redeemButton.isEnabled);
	}

	[Fact]
	public void RegistrationAppendsTheRecordToBothFilesAndResetsOnReopening()
	{
		Open("RegistrationPanel");
		Type("RegistrationPanel/m_firstName", "Ada");
		Type("RegistrationPanel/m_lastName", "Lovelace");
		Assert.False(Shown("RegistrationPanel/m_nextButton"));
		Type("RegistrationPanel/m_email", "ada@example.com");
		// Only the three name and email fields got an input, so the age label is set directly.
		Get<UILabel>("RegistrationPanel/m_age").text = "36";
		Click("RegistrationPanel/m_nextButton");
		Assert.True(Shown("RegistrationPanel/m_pages1"));
		Assert.False(Shown("RegistrationPanel/m_pages0"));
		Click("RegistrationPanel/m_nextButton");
		// The fourth field is empty; both files are expected to hold the record twice.
		string[] lines = { "{Ada, Lovelace, ada@example.com, , 36},", "{Ada, Lovelace, ada@example.com, , 36}," };
		Assert.Equal(lines, File.ReadAllLines(Path.Combine(Application.persistentDataPath, "RegistrationInfo.txt")));
		Assert.Equal(lines, File.ReadAllLines(Path.Combine(Application.persistentDataPath, "RegistrationInfoBackup.txt")));
		Reopen("RegistrationPanel");
		Assert.Equal(string.Empty, Text("RegistrationPanel/m_firstName"));
		Assert.True(Shown("RegistrationPanel/m_pages0"));
		Assert.False(Shown("RegistrationPanel/m_nextButton"));
		Click("RegistrationPanel/m_quitButton");
		Assert.True(Shown("InitialHeroSelectPanel"));
	}

	[Fact]
	public void NotEnoughTellsWhichCurrencyClosesAndOpensTheStore()
	{
		Open("HeroCommandPanel");
		NotEnoughPanel.Display(NotEnoughPanel.DisplayType.Experience);
		Assert.Equal("YOU NEED MORE EXCELSIORBS TO DO THAT!", Text("NotEnoughPanel/m_descriptionLabel"));
		Click("NotEnoughPanel/m_closeButton");
		Assert.False(Shown("NotEnoughPanel"));
		NotEnoughPanel.Display(NotEnoughPanel.DisplayType.Premium);
		Assert.Equal("YOU NEED MORE HERO SHIELDS TO DO THAT!", Text("NotEnoughPanel/m_descriptionLabel"));
		Input.Press(KeyCode.Escape);
		Wait(0.1f);
		Assert.False(Shown("NotEnoughPanel"));
		NotEnoughPanel.Display(NotEnoughPanel.DisplayType.Premium);
		Click("NotEnoughPanel/m_getMoreButton");
		Assert.True(Shown("StorePopupPanel"));
		Assert.False(Shown("NotEnoughPanel"));
	}

	[Fact]
	public void ObjectivesShowTheMissionAndOkStartsGameplayBeforeTellingListeners()
	{
		Open("MissionObjectivesPanel");
		Assert.Equal("Harbour Docks", Text("MissionObjectivesPanel/m_headerLabel"));
		Assert.Equal("Smugglers are unloading stolen tech at the docks.", Text("MissionObjectivesPanel/m_missionBriefLabel"));
		Assert.Equal("Stop the smugglers", Text("MissionObjectivesPanel/m_objectivesLabel"));
		// 12500 from the selected mission, grouped with commas under the invariant culture.
		Assert.Equal("+12,500", Text("MissionObjectivesPanel/m_rewardLabel"));
		bool recordingWhenTold = false;
		MissionObjectivesPanel.MissionObjectivesPanelHandler listener = delegate
		{
			recordingWhenTold = Everyplay.recording;
		};
		// Records whether recording had started when listeners were told; removed right after, as
		// the event is static.
		MissionObjectivesPanel.OnObjectivesPanelRemoved += listener;
		Click("MissionObjectivesPanel/m_okButton");
		MissionObjectivesPanel.OnObjectivesPanelRemoved -= listener;
		Assert.True(recordingWhenTold);
		Assert.True(Shown("GameplayPanel"));
		Assert.False(Shown("MissionObjectivesPanel"));
		Assert.Equal("m1", MissionManager.Instance.Mission.Id);
	}

	[Fact]
	public void ObjectivesTakeTheForcedMissionOverTheHerosCurrentOne()
	{
		Application.LoadLevel("UIScene");
		// Index 1 picks the dock's second mission, m2.
		MissionTracker.Instance.CurrentForcedMissionIndex = 1;
		Open("MissionObjectivesPanel");
		Assert.Equal("Guard the ship", Text("MissionObjectivesPanel/m_objectivesLabel"));
		Assert.Equal("The smugglers want their cargo back. Guard the ship.", Text("MissionObjectivesPanel/m_missionBriefLabel"));
	}

	[Fact]
	public void RecapCountsCompletedObjectivesRecordsTheMissionAndReturnsToTheMenu()
	{
		Open("MissionObjectivesPanel");
		Click("MissionObjectivesPanel/m_okButton");
		// Completing only the first objective earns 250 and shows one row.
		MissionManager.Instance.Objectives[0].ObjectiveResult = ObjectiveResult.Complete;
		Open("MissionRecapPanel");
		Assert.Equal("Harbour Docks", Text("MissionRecapPanel/m_header"));
		Assert.Equal("Defeat the smugglers", Text("MissionRecapPanel/row0/m_objectives0"));
		Assert.Equal("250", Text("MissionRecapPanel/row0/m_rewards0"));
		Assert.Equal("250", Text("MissionRecapPanel/m_totalExperience"));
		Assert.False(Shown("MissionRecapPanel/row1"));
		Click("MissionRecapPanel/m_backButton");
		Assert.True(Shown("HeroCommandPanel"));
		Assert.False(Shown("MissionRecapPanel"));
		// After m1, the dock's next mission is m2.
		Assert.Equal("EmptyScene", Application.loadedLevelName);
		Open("MissionObjectivesPanel");
		Assert.Equal("Guard the ship", Text("MissionObjectivesPanel/m_objectivesLabel"));
	}

	[Fact]
	public void RecapAfterADangerZoneShowsTheUnlockedSkillAndPaysNothingForAnOpenObjective()
	{
		Application.LoadLevel("UIScene");
		MissionTracker.Instance.SelectedMission = new AvailableMission { HotspotId = "ruins", LocationName = "Old Ruins", HotspotType = HotspotType.DangerZoneHotspot };
		Open("MissionObjectivesPanel");
		Click("MissionObjectivesPanel/m_okButton");
		// An objective left open is listed but pays nothing.
		MissionManager.Instance.Objectives.Add(new Objective { ObjectiveData = new ObjectiveData { Description = "Find the relic" } });
		Open("MissionRecapPanel");
		Assert.Equal("Clear the area with Shockwave", Text("MissionRecapPanel/row0/m_objectives0"));
		Assert.Equal("Find the relic", Text("MissionRecapPanel/row1/m_objectives1"));
		Assert.Equal("0", Text("MissionRecapPanel/m_totalExperience"));
		Click("MissionRecapPanel/m_backButton");
		Assert.False(Shown("MissionRecapPanel/m_resultsWidget"));
		Assert.Equal("Shockwave", Text("MissionRecapPanel/m_skillUnlockedName"));
		Assert.Equal("icon_skill_shockwave", Get<UISprite>("MissionRecapPanel/m_skillUnlockedSprite").spriteName);
		Assert.True(Shown("MissionRecapPanel"));
		Click("MissionRecapPanel/m_skillUnlockedNextButton");
		Assert.False(Shown("MissionRecapPanel"));
	}

	[Fact]
	public void PausePausesTheRecordingWhileShownAndQuitEndsItWithTheFaceCam()
	{
		Application.LoadLevel("UIScene");
		GameState.Instance.RecordType = GameState.EveryplayRecordType.FaceCam;
		Open("MissionObjectivesPanel");
		Click("MissionObjectivesPanel/m_okButton");
		Assert.True(Everyplay.faceCamSessionRunning);
		Open("PausePanel");
		Assert.True(Everyplay.paused);
		Click("PausePanel/m_resumeButton");
		Assert.False(Everyplay.paused);
		Assert.True(Shown("GameplayPanel"));
		Open("PausePanel");
		Click("PausePanel/m_quitButton");
		Assert.False(Everyplay.recording);
		Assert.False(Everyplay.faceCamSessionRunning);
		Assert.True(Shown("HeroCommandPanel"));
	}

	[Fact]
	public void SkillsListTheHerosSkillsWithoutBasicAttacksOrSpawnsAndNoDuplicates()
	{
		Open("SkillsPanel");
		// Showing the panel twice must not list a skill twice.
		Reopen("SkillsPanel");
		List<string> names = new List<string>();
		foreach (Transform item in Get<UIGrid>("SkillsPanel/m_grid").transform)
		{
			names.Add(item.GetComponent<UILabel>().text);
		}
		Assert.Equal(new string[] { "Shockwave", "Shield Bash" }, names);
		// Punch is selected though basic attacks are not listed.
		Assert.True(GameState.CurrentCharacterDefinition.SkillDefinitions["Punch"].IsSelected);
	}

	[Fact]
	public void HeroTextFollowsTheCurrentHeroTakesTheFirstMatchAndKeepsItsTextWithoutOne()
	{
		Open("HeroCommandPanel");
		Assert.Equal("The Captain is ready.", Text("HeroCommandPanel"));
		GameState.CurrentHero = CharacterManager.Characters.Blaze;
		Reopen("HeroCommandPanel");
		Assert.Equal("Blaze is ready.", Text("HeroCommandPanel"));
		// Both entries name Captain: the first wins for Captain, and Blaze, with none, keeps the
		// previous text.
		Scenes.Set(Get<HeroTextLocalizer>("HeroCommandPanel"), "m_localizations", new List<HeroTextLocalizer.HeroLocalization>
		{
			new HeroTextLocalizer.HeroLocalization { Hero = CharacterManager.Characters.Captain, LocalizationId = "HERO_CAPTAIN" },
			new HeroTextLocalizer.HeroLocalization { Hero = CharacterManager.Characters.Captain, LocalizationId = "HERO_BLAZE" }
		});
		GameState.CurrentHero = CharacterManager.Characters.Captain;
		Reopen("HeroCommandPanel");
		Assert.Equal("The Captain is ready.", Text("HeroCommandPanel"));
		GameState.CurrentHero = CharacterManager.Characters.Blaze;
		Reopen("HeroCommandPanel");
		Assert.Equal("The Captain is ready.", Text("HeroCommandPanel"));
	}

	[Fact]
	public void AlwaysDirtyWidgetMarksItsRequiredWidgetChangedEachFrame()
	{
		// Outside every root; AlwaysDirtyWidget brings the UIWidget read below, which counts one
		// change per step.
		GameObject gameObject = new GameObject("Widget");
		gameObject.AddComponent<AlwaysDirtyWidget>();
		UIWidget widget = gameObject.GetComponent<UIWidget>();
		Player.Step(0.1f);
		Player.Step(0.1f);
		Assert.Equal(2, widget.changeCount);
	}
}
