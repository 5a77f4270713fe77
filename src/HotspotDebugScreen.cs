using UnityEngine;

/// <summary>
/// Debug screen: each time it is enabled it lists each hotspot with the current hero's mission there.
/// </summary>
public class HotspotDebugScreen : MonoBehaviour
{
	private void OnEnable()
	{
		foreach (HotspotData hotspotData in MissionTracker.Instance.Hotspots)
		{
			UnityEngine.Debug.Log("Hotspot " + hotspotData.Id + ": " + hotspotData.GetCurrentMissionDataForCharacter(GameState.CurrentHero).Id);
		}
	}
}
