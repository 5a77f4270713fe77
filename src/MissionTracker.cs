using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Knows the hotspots, the mission the player picked and how far each hero has come at each hotspot.
/// </summary>
public class MissionTracker : MonoBehaviour
{
	public List<HotspotData> Hotspots;
	public AvailableMission SelectedMission;
	public int CurrentForcedMissionIndex = -1;
	private static MissionTracker m_instance;

	public static MissionTracker Instance
	{
		get
		{
			return MissionTracker.m_instance;
		}
	}

	private void Awake()
	{
		MissionTracker.m_instance = this;
	}

	public HotspotData GetHotspotDataById(string id)
	{
		return this.Hotspots.Find(hotspot => hotspot.Id == id);
	}

	/// <summary>
	/// Moves the hero on to the next mission of the mission's hotspot.
	/// </summary>
	public void SetMissionComplete(CharacterManager.Characters hero, AvailableMission mission)
	{
		HotspotData hotspotData = this.GetHotspotDataById(mission.HotspotId);
		int completed;
		hotspotData.CompletedMissions.TryGetValue(hero, out completed);
		hotspotData.CompletedMissions[hero] = completed + 1;
	}
}

public enum HotspotType
{
	StandardHotspot,
	DangerZoneHotspot
}

public class AvailableMission
{
	public string HotspotId;
	public string LocationName;
	public int BaseExperienceValue;
	public HotspotType HotspotType;
	public int PreviousStatRequirementIndex;
}

public class HotspotData
{
	public string Id;
	public List<MissionData> Missions;
	public Dictionary<CharacterManager.Characters, int> CompletedMissions = new Dictionary<CharacterManager.Characters, int>();

	public MissionData GetMissionDataForIndex(int index)
	{
		return this.Missions[index];
	}

	/// <summary>
	/// The hero's next mission here, the last once all are done.
	/// </summary>
	public MissionData GetCurrentMissionDataForCharacter(CharacterManager.Characters hero)
	{
		int completed;
		this.CompletedMissions.TryGetValue(hero, out completed);
		return this.Missions[Math.Min(completed, this.Missions.Count - 1)];
	}
}
