using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the mission in play: its data, its current objective and the objectives' results.
/// </summary>
public class MissionManager : MonoBehaviour
{
	public MissionData Mission;
	public ObjectiveData CurrentObjectiveData;
	public List<Objective> Objectives;
	private static MissionManager m_instance;

	public static MissionManager Instance
	{
		get
		{
			return MissionManager.m_instance;
		}
	}

	/// <summary>
	/// The selected mission's data: the forced mission index first, else the hero's current mission at
	/// its hotspot.
	/// </summary>
	public MissionData CurrentMissionData
	{
		get
		{
			MissionTracker tracker = MissionTracker.Instance;
			HotspotData hotspotData = tracker.GetHotspotDataById(tracker.SelectedMission.HotspotId);
			return tracker.CurrentForcedMissionIndex >= 0 ? hotspotData.GetMissionDataForIndex(tracker.CurrentForcedMissionIndex) : hotspotData.GetCurrentMissionDataForCharacter(GameState.CurrentHero);
		}
	}

	private void Awake()
	{
		MissionManager.m_instance = this;
	}

	/// <summary>
	/// Puts the selected mission in play with its primary objective open.
	/// </summary>
	public void StartMission()
	{
		this.Mission = this.CurrentMissionData;
		this.CurrentObjectiveData = this.Mission.PrimaryObjective;
		this.Objectives = new List<Objective> { new Objective { ObjectiveData = this.CurrentObjectiveData } };
	}
}

public class MissionData
{
	public string Id;
	public ObjectiveData PrimaryObjective;
}

public class ObjectiveData
{
	private static readonly int[] ExperienceValues = { 100, 250, 500, 1000 };
	public string Name;
	public string Description;

	/// <summary>
	/// The experience an objective earns, by the mission's stat requirement index.
	/// </summary>
	public static int GetExperienceValueForStatIndex(int index)
	{
		return ObjectiveData.ExperienceValues[index];
	}
}

public class ClearTheAreaWithSkill : ObjectiveData
{
	public string RequiredSkillName;
}

public class Objective
{
	public ObjectiveData ObjectiveData;
	public ObjectiveResult ObjectiveResult;
}

public enum ObjectiveResult
{
	Incomplete,
	Complete,
	Failed
}
