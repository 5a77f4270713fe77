using UnityEngine;

/// <summary>
/// One row of the skills list, showing the skill's name.
/// </summary>
[RequireComponent(typeof(UILabel))]
public class CharacterSkillListItem : MonoBehaviour
{
	private UpgradeableDefinition m_definition;

	public UpgradeableDefinition Definition
	{
		set
		{
			this.m_definition = value;
			base.GetComponent<UILabel>().text = this.m_definition.Name;
		}
	}
}
