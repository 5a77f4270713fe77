using UnityEngine;

/// <summary>
/// The current hero and the chosen replay record type.
/// </summary>
public class GameState : MonoBehaviour
{
	public enum EveryplayRecordType
	{
		NoFaceCam,
		AudioOnly,
		FaceCam
	}

	/// <summary>
	/// Static, and defaults to Captain, the enum's first member.
	/// </summary>
	public static CharacterManager.Characters CurrentHero;
	/// <summary>
	/// Defaults to NoFaceCam, the enum's first member.
	/// </summary>
	public GameState.EveryplayRecordType RecordType;
	private static GameState m_instance;

	public static GameState Instance
	{
		get
		{
			return GameState.m_instance;
		}
	}

	public static CharacterDefinition CurrentCharacterDefinition
	{
		get
		{
			return CharacterManager.GetCharacterDefinition(GameState.CurrentHero);
		}
	}

	private void Awake()
	{
		GameState.m_instance = this;
	}
}
