/*
 * Shows the end-of-mission recap. On enable it schedules the mission to be marked complete after a
 * short delay, assigns the selected mission through the Mission setter (which redraws the labels),
 * and starts on the results view. UpdateDisplay fills one objective row per UI slot from
 * MissionManager's objectives and adds up the experience for the completed ones. The back button
 * either returns to the menu or, for danger-zone hotspots, first swaps to a skill-unlocked view
 * built from the primary objective's required skill, whose next button then returns to the menu.
 */
using System;
using UnityEngine;

public class MissionRecapPanel : MonoBehaviour
{
	[SerializeField]
	private UILabel m_header;
	[SerializeField]
	private UILabel m_subHeader;
	[SerializeField]
	private UILabel[] m_objectives;
	[SerializeField]
	private UILabel[] m_rewards;
	[SerializeField]
	private UILabel m_totalExperience;
	[SerializeField]
	private UIButton m_backButton;
	[SerializeField]
	private UIButton m_skillUnlockedNextButton;
	[SerializeField]
	private UILabel m_skillUnlockedName;
	[SerializeField]
	private UILabel m_skillUnlockedDescription;
	[SerializeField]
	private UISprite m_skillUnlockedSprite;
	[SerializeField]
	private UIWidget m_resultsWidget;
	[SerializeField]
	private UIWidget m_skillUnlockedWidget;
	private AvailableMission m_mission;

	public AvailableMission Mission
	{
		get
		{
			return this.m_mission;
		}
		set
		{
			this.m_mission = value;
			// Assigning redraws at once, so MissionManager must still hold this mission's
			// objectives and current objective when the setter runs.
			this.UpdateDisplay();
		}
	}

	private void Awake()
	{
		EventDelegate.Add(this.m_backButton.onClick, new EventDelegate.Callback(this.OnBackButtonPressed));
		EventDelegate.Add(this.m_skillUnlockedNextButton.onClick, new EventDelegate.Callback(this.OnSkillUnlockedNextButtonPressed));
	}

	private void OnEnable()
	{
		// Deferred by 0.1 seconds, so completion is recorded only after the recap below has been
		// drawn from the current state.
		base.Invoke("SetComplete", 0.1f);
		this.Mission = MissionTracker.Instance.SelectedMission;
		this.m_resultsWidget.gameObject.SetActive(true);
		this.m_skillUnlockedWidget.gameObject.SetActive(false);
	}

	private void SetComplete()
	{
		MissionTracker.Instance.SetMissionComplete(GameState.CurrentHero, MissionTracker.Instance.SelectedMission);
	}

	private void OnBackButtonPressed()
	{
		if (this.Mission.HotspotType == HotspotType.DangerZoneHotspot)
		{
			this.m_resultsWidget.gameObject.SetActive(false);
			this.m_skillUnlockedWidget.gameObject.SetActive(true);
			// The cast expects a danger-zone mission's primary objective to be a
			// ClearTheAreaWithSkill, and the next line expects that skill name to be a key in the
			// hero's SkillDefinitions dictionary.
			string requiredSkillName = ((ClearTheAreaWithSkill)MissionManager.Instance.Mission.PrimaryObjective).RequiredSkillName;
			UpgradeableDefinition upgradeableDefinition = GameState.CurrentCharacterDefinition.SkillDefinitions[requiredSkillName];
			this.m_skillUnlockedName.text = upgradeableDefinition.Name;
			this.m_skillUnlockedDescription.text = upgradeableDefinition.Description;
			this.m_skillUnlockedSprite.spriteName = IconHelper.GetSpriteNameForSkillId(upgradeableDefinition.UpgradeType);
			this.m_skillUnlockedSprite.MakePixelPerfect();
			SfxLibrary.Instance.OnUiUnlockSkill();
		}
		else
		{
			this.GoBackToMenu();
		}
	}

	private void OnSkillUnlockedNextButtonPressed()
	{
		this.GoBackToMenu();
	}

	private void GoBackToMenu()
	{
		// Pools are cleared and the empty scene loaded before asking Unity to unload unused assets
		// and the runtime to collect, so that the mission's objects are released before memory is
		// reclaimed.
		ResourceFactory.ClearPools();
		LoadManager.Instance.LoadLevel("EmptyScene");
		Resources.UnloadUnusedAssets();
		GC.Collect();
		PanelManager.Instance.SwitchPanel(base.gameObject, "HeroCommandPanel");
		SfxLibrary.Instance.OnUiConfirm();
		SfxLibrary.Instance.PlayTitleMusic();
		SfxLibrary.Instance.CleanupEndMission();
	}

	private void UpdateDisplay()
	{
		this.m_header.text = this.m_mission.LocationName;
		this.m_subHeader.text = MissionManager.Instance.CurrentObjectiveData.Description;
		int totalExperience = 0;
		// Iterates over UI slots, not objectives: with 4 slots and 2 objectives, rows 0 and 1 are
		// filled and rows 2 and 3 are hidden, and objectives past the slot count are neither shown
		// nor counted. m_rewards needs at least as many entries as m_objectives.
		int count = this.m_objectives.Length;
		for (int i = 0; i < count; i++)
		{
			bool active = MissionManager.Instance.Objectives.Count > i;
			// The label's parent is the whole row, so the entire row is hidden, not just the text.
			this.m_objectives[i].gameObject.transform.parent.gameObject.SetActive(active);
			if (active)
			{
				Objective objective = MissionManager.Instance.Objectives[i];
				this.m_objectives[i].text = objective.ObjectiveData.Description;
				int experience = 0;
				if (objective.ObjectiveResult == ObjectiveResult.Complete)
				{
					// Every completed objective earns the same amount, based on the mission's
					// previous stat requirement index, and incomplete ones show 0. For example, if
					// that amount is 50, two completed objectives out of three give a total of
					// 100.
					experience = ObjectiveData.GetExperienceValueForStatIndex(this.m_mission.PreviousStatRequirementIndex);
				}
				this.m_rewards[i].text = experience.ToString();
				totalExperience += experience;
			}
		}
		// The "n0" format drops decimals and adds group separators, so 1500 shows as 1,500 under
		// an English culture.
		this.m_totalExperience.text = totalExperience.ToString("n0");
	}
}
