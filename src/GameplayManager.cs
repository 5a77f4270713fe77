using UnityEngine;

/// <summary>
/// Starts play of the selected mission.
/// </summary>
public class GameplayManager : MonoBehaviour
{
	private static GameplayManager m_instance;

	public static GameplayManager Instance
	{
		get
		{
			return GameplayManager.m_instance;
		}
	}

	private void Awake()
	{
		GameplayManager.m_instance = this;
	}

	/// <summary>
	/// Puts the selected mission in play and starts the replay recording, with the face cam session that
	/// the chosen record type asks for.
	/// </summary>
	public void StartGameplay()
	{
		MissionManager.Instance.StartMission();
		GameState.EveryplayRecordType recordType = GameState.Instance.RecordType;
		if (recordType != GameState.EveryplayRecordType.NoFaceCam)
		{
			Everyplay.FaceCamSetAudioOnly(recordType == GameState.EveryplayRecordType.AudioOnly);
			Everyplay.FaceCamStartSession();
		}
		Everyplay.StartRecording();
	}
}
