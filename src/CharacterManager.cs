using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds each hero's definition.
/// </summary>
public class CharacterManager : MonoBehaviour
{
	public enum Characters
	{
		Captain,
		Blaze
	}

	/// <summary>
	/// Filled by Scenes through reflection.
	/// </summary>
	[SerializeField]
	private List<CharacterDefinition> m_definitions;
	private static CharacterManager m_instance;

	private void Awake()
	{
		CharacterManager.m_instance = this;
	}

	/// <summary>
	/// Null for a hero with no definition.
	/// </summary>
	public static CharacterDefinition GetCharacterDefinition(CharacterManager.Characters character)
	{
		// Throws before any CharacterManager has woken; when a hero has two definitions, the first
		// is returned.
		return CharacterManager.m_instance.m_definitions.Find(definition => definition.Hero == character);
	}
}

public class CharacterDefinition
{
	public CharacterManager.Characters Hero;
	public Dictionary<string, UpgradeableDefinition> SkillDefinitions = new Dictionary<string, UpgradeableDefinition>();
}

public class UpgradeableDefinition
{
	public string Name;
	public string Description;
	public string UpgradeType;
	public bool IsSelected;
}
