/*
 * Lists the current hero's skills as grid items, rebuilt on every enable and destroyed on disable.
 * Skills whose upgrade type contains BasicAttack are marked selected and left out of the list,
 * those containing Spawn are skipped, and each remaining skill gets a CharacterSkillListItem from
 * the prefab. The static Instance refers to the most recently awakened panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkillsPanel : MonoBehaviour
{
	private CharacterDefinition m_definition;
	[SerializeField]
	private UIGrid m_grid;
	[SerializeField]
	private GameObject m_upgradeListItemPrefab;
	private List<CharacterSkillListItem> m_listItems;
	private static SkillsPanel m_instance;

	public static SkillsPanel Instance
	{
		get
		{
			return SkillsPanel.m_instance;
		}
	}

	private void Awake()
	{
		SkillsPanel.m_instance = this;
		this.m_listItems = new List<CharacterSkillListItem>();
	}

	private void OnEnable()
	{
		this.m_definition = CharacterManager.GetCharacterDefinition(GameState.CurrentHero);
		if (this.m_definition != null)
		{
			using (Dictionary<string, UpgradeableDefinition>.Enumerator enumerator = this.m_definition.SkillDefinitions.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					UpgradeableDefinition skillDefinition = enumerator.Current.Value;
					// Matching is by substring and BasicAttack is tested first, so a type
					// containing both words counts as a basic attack.
					if (skillDefinition.UpgradeType.Contains("BasicAttack"))
					{
						skillDefinition.IsSelected = true;
					}
					else
					{
						if (!skillDefinition.UpgradeType.Contains("Spawn"))
						{
							GameObject listItemObject = NGUITools.AddChild(this.m_grid.gameObject, this.m_upgradeListItemPrefab);
							CharacterSkillListItem listItem = listItemObject.GetComponent<CharacterSkillListItem>();
							listItem.Definition = skillDefinition;
							this.m_listItems.Add(listItem);
						}
					}
				}
			}
		}
		// The grid is repositioned even when no definition was found, leaving it empty.
		this.m_grid.Reposition();
	}

	private void OnDisable()
	{
		// Items are removed from the front until the list is empty. Unity's Destroy takes effect
		// at the end of the frame, not immediately.
		while (this.m_listItems.Count > 0)
		{
			UnityEngine.Object.Destroy(this.m_listItems[0].gameObject);
			this.m_listItems.RemoveAt(0);
		}
		this.m_grid.Reposition();
	}
}
