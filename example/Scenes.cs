// The engine's part: builds the scenes as the editor's scene files would and registers the levels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Instance only, so static fields such as m_instance are never wired; NonPublic lets private
	/// [SerializeField] fields be found and set.
	/// </summary>
	private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	/// <summary>
	/// The built scenes' root objects.
	/// </summary>
	public static List<GameObject> Roots = new List<GameObject>();

	/// <summary>
	/// Starts the game anew: registers the levels and builds the splash scene.
	/// </summary>
	public static void Start()
	{
		Player.Reset();
		// Find searches the roots in list order, so roots left from an earlier start would shadow
		// new objects of the same name.
		Scenes.Roots.Clear();
		// Registered before the splash is built; the loading splash later loads "UIScene" by this
		// name.
		Application.levels["UIScene"] = Scenes.BuildUIScene;
		// Builds nothing; the mission recap's back button leads to this level.
		Application.levels["EmptyScene"] = delegate
		{
		};
		// The root stays inactive until the last line, so no component wakes before every field
		// below is set.
		GameObject scene = Scenes.Root("SplashScene");
		GameObject splashRoot = Scenes.Child(scene, "SplashRoot", true);
		SplashPanel splashPanel = Scenes.Add<SplashPanel>(splashRoot, false);
		// Add wires only component, component array or list, and clip fields; GameObject fields
		// such as this and m_splashPanel are set by hand.
		splashPanel.m_root = splashRoot;
		Scenes.Set(Scenes.Add<SplashLogoPanel>(splashRoot, true), "m_splashPanel", splashPanel.gameObject);
		Scenes.Add<TransitionPanel>(scene, true);
		Scenes.Add<LoadManager>(scene, true);
		Scenes.Add<SfxLibrary>(scene, true);
		scene.SetActive(true);
	}

	private static void BuildUIScene()
	{
		GameObject scene = Scenes.Root("UIScene");
		// The objectives tests expect these briefs for dock missions m1 and m2.
		Localization.dictionary["DOCK_M1_BRIEF"] = "Smugglers are unloading stolen tech at the docks.";
		Localization.dictionary["DOCK_M2_BRIEF"] = "The smugglers want their cargo back. Guard the ship.";
		Localization.dictionary["RUINS_M1_BRIEF"] = "Robots have taken the ruins.";
		Localization.dictionary["HERO_CAPTAIN"] = "The Captain is ready.";
		Localization.dictionary["HERO_BLAZE"] = "Blaze is ready.";
		Scenes.Add<GameState>(scene, true);
		// CurrentHero is static and would otherwise keep a hero chosen before this build.
		GameState.CurrentHero = CharacterManager.Characters.Captain;
		// Pairs of skill name and upgrade type. The skills test expects Punch and Drones, a basic
		// attack and a spawn, to be left out of the list.
		Scenes.Set(Scenes.Add<CharacterManager>(scene, true), "m_definitions", new List<CharacterDefinition>
		{
			Scenes.Hero(CharacterManager.Characters.Captain, "Punch", "CaptainBasicAttack", "Drones", "DroneSpawn", "Shockwave", "Shockwave", "Shield Bash", "ShieldBash"),
			Scenes.Hero(CharacterManager.Characters.Blaze, "Kick", "BlazeBasicAttack", "Fireball", "Fireball")
		});
		MissionTracker tracker = Scenes.Add<MissionTracker>(scene, true);
		tracker.Hotspots = new List<HotspotData>
		{
			new HotspotData { Id = "dock", Missions = new List<MissionData> { Scenes.Mission("m1", new ObjectiveData { Name = "Stop the smugglers", Description = "Defeat the smugglers" }), Scenes.Mission("m2", new ObjectiveData { Name = "Guard the ship", Description = "Keep the ship safe" }) } },
			new HotspotData { Id = "ruins", Missions = new List<MissionData> { Scenes.Mission("m1", new ClearTheAreaWithSkill { Name = "Clear the ruins", Description = "Clear the area with Shockwave", RequiredSkillName = "Shockwave" }) } }
		};
		// 12500 shows as "+12,500" on the objectives panel under the invariant culture.
		tracker.SelectedMission = new AvailableMission { HotspotId = "dock", LocationName = "Harbour Docks", BaseExperienceValue = 12500, HotspotType = HotspotType.StandardHotspot, PreviousStatRequirementIndex = 1 };
		Scenes.Add<MissionManager>(scene, true);
		Scenes.Add<GameplayManager>(scene, true);
		// Every panel is a child of the manager's object, so its path starts with the panel's own
		// name.
		GameObject panels = Scenes.Add<PanelManager>(scene, true).gameObject;
		GameObject menu = Scenes.Child(panels, "HeroCommandPanel", true);
		Scenes.Set(menu.AddComponent<HeroTextLocalizer>(), "m_localizations", new List<HeroTextLocalizer.HeroLocalization>
		{
			new HeroTextLocalizer.HeroLocalization { Hero = CharacterManager.Characters.Captain, LocalizationId = "HERO_CAPTAIN" },
			new HeroTextLocalizer.HeroLocalization { Hero = CharacterManager.Characters.Blaze, LocalizationId = "HERO_BLAZE" }
		});
		menu.AddComponent<AlwaysDirtyWidget>();
		// Plain inactive children with no component; they exist only to be found and shown by
		// name.
		foreach (string placeholder in new string[] { "GameplayPanel", "StorePopupPanel", "CreditsPanel", "InitialHeroSelectPanel" })
		{
			Scenes.Child(panels, placeholder, false);
		}
		Scenes.Add<MissionObjectivesPanel>(panels, false);
		Scenes.Add<NotEnoughPanel>(panels, false);
		Scenes.Add<OptionsPanel>(panels, false);
		Scenes.Add<PausePanel>(panels, false);
		// Kept inactive and out of Roots, so Find never reaches it.
		GameObject prefab = new GameObject("CharacterSkillListItem");
		prefab.SetActive(false);
		prefab.AddComponent<CharacterSkillListItem>();
		Scenes.Set(Scenes.Add<SkillsPanel>(panels, false), "m_upgradeListItemPrefab", prefab);
		foreach (UIInput input in Scenes.Add<RedeemCodePanel>(panels, false).m_inputFields)
		{
			// The redeem tests rely on this limit: four characters in a field move the selection
			// to the next one.
			input.characterLimit = 4;
		}
		RegistrationPanel registration = Scenes.Add<RegistrationPanel>(panels, false);
		foreach (string field in new string[] { "m_firstName", "m_lastName", "m_email" })
		{
			// Add made these labels children named after the fields; each gets an input so text
			// can be typed, and OnLabelUpdated runs on every change.
			UILabel label = Scenes.Get<UILabel>(registration, field);
			UIInput input = label.gameObject.AddComponent<UIInput>();
			input.label = label;
			EventDelegate.Add(input.onChange, new EventDelegate.Callback(registration.OnLabelUpdated));
		}
		MissionRecapPanel recap = Scenes.Add<MissionRecapPanel>(panels, false);
		// Three matches the size Add gives each widget array. Each row groups the i-th objective
		// and reward, so a whole row can be hidden; tests read paths such as "row0/m_objectives0".
		for (int i = 0; i < 3; i++)
		{
			Transform row = Scenes.Child(recap.gameObject, "row" + i, true).transform;
			Scenes.Get<UILabel[]>(recap, "m_objectives")[i].transform.parent = row;
			Scenes.Get<UILabel[]>(recap, "m_rewards")[i].transform.parent = row;
		}
		scene.SetActive(true);
	}

	/// <summary>
	/// Arguments come as name and type pairs; an odd count throws at the missing type, and a
	/// repeated name keeps its last pair.
	/// </summary>
	private static CharacterDefinition Hero(CharacterManager.Characters hero, params string[] skillNamesAndTypes)
	{
		CharacterDefinition definition = new CharacterDefinition { Hero = hero };
		for (int i = 0; i < skillNamesAndTypes.Length; i += 2)
		{
			definition.SkillDefinitions[skillNamesAndTypes[i]] = new UpgradeableDefinition { Name = skillNamesAndTypes[i], Description = "Unlocks " + skillNamesAndTypes[i], UpgradeType = skillNamesAndTypes[i + 1] };
		}
		return definition;
	}

	private static MissionData Mission(string id, ObjectiveData primaryObjective)
	{
		return new MissionData { Id = id, PrimaryObjective = primaryObjective };
	}

	/// <summary>
	/// Starts inactive; Roots keeps creation order, which is the order Find searches.
	/// </summary>
	private static GameObject Root(string name)
	{
		GameObject root = new GameObject(name);
		root.SetActive(false);
		Scenes.Roots.Add(root);
		return root;
	}

	private static GameObject Child(GameObject parent, string name, bool active)
	{
		GameObject child = new GameObject(name);
		// The parent is set first, so an active child under an inactive parent stays inactive in
		// the hierarchy.
		child.transform.parent = parent.transform;
		child.SetActive(active);
		return child;
	}

	/// <summary>
	/// A new child named after T carrying a T, its serialized fields wired.
	/// </summary>
	public static T Add<T>(GameObject parent, bool active) where T : Component
	{
		// Named after the type, so an OptionsPanel lives on a child called "OptionsPanel".
		return (T)Scenes.Add(parent, typeof(T).Name, typeof(T), active);
	}

	/// <summary>
	/// A new child carrying a component of the type, whose empty serialized fields are wired as the editor
	/// would: each widget gets a child named after its field (a panel is named after its class and starts
	/// hidden), each array or list of widgets three, each clip a placeholder.
	/// </summary>
	private static Component Add(GameObject parent, string name, Type type, bool active)
	{
		Component component = Scenes.Child(parent, name, active).AddComponent(type);
		foreach (FieldInfo field in type.GetFields(Scenes.Fields))
		{
			Type fieldType = field.FieldType;
			// Any other field gets object, which is no component, so only arrays and generic types
			// reach the third branch; a generic type counts by its first type argument.
			Type itemType = fieldType.IsArray ? fieldType.GetElementType() : fieldType.IsGenericType ? fieldType.GetGenericArguments()[0] : typeof(object);
			// Skips private fields without [SerializeField] and fields already holding a value, so
			// a list made by an initializer stays as it is.
			if (!field.IsPublic && !field.IsDefined(typeof(SerializeField)) || field.GetValue(component) != null)
			{
				continue;
			}
			if (typeof(Component).IsAssignableFrom(fieldType))
			{
				// Wiring recurses, so each new widget gets its own empty fields filled too.
				bool panel = fieldType.Name.EndsWith("Panel");
				field.SetValue(component, Scenes.Add(component.gameObject, panel ? fieldType.Name : field.Name, fieldType, !panel));
			}
			else if (fieldType == typeof(AudioClip))
			{
				field.SetValue(component, new AudioClip(field.Name));
			}
			else if (typeof(Component).IsAssignableFrom(itemType))
			{
				// Arrays are filled by index, lists start empty and are appended to; either way
				// three children named after the field, such as "m_inputFields0" to
				// "m_inputFields2".
				IList items = fieldType.IsArray ? Array.CreateInstance(itemType, 3) : (IList)Activator.CreateInstance(fieldType);
				for (int i = 0; i < 3; i++)
				{
					Component item = Scenes.Add(component.gameObject, field.Name + i, itemType, true);
					if (fieldType.IsArray)
					{
						items[i] = item;
					}
					else
					{
						items.Add(item);
					}
				}
				field.SetValue(component, items);
			}
		}
		return component;
	}

	/// <summary>
	/// A misspelt field, or a private one declared in a base class, is not found; GetField then
	/// returns null and the call throws a NullReferenceException.
	/// </summary>
	public static T Get<T>(object target, string field)
	{
		return (T)target.GetType().GetField(field, Scenes.Fields).GetValue(target);
	}

	public static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, Scenes.Fields).SetValue(target, value);
	}

	/// <summary>
	/// The object at a path such as "OptionsPanel/m_backButton", whose first name may sit anywhere in the
	/// scenes; null when there is none.
	/// </summary>
	public static GameObject Find(string path)
	{
		// Only the first '/' splits: "MissionRecapPanel/row0/m_objectives0" gives
		// "MissionRecapPanel" and "row0/m_objectives0", the rest resolved under the first match.
		string[] names = path.Split('/', 2);
		foreach (GameObject root in Scenes.Roots)
		{
			// The first root holding the first name wins; if the rest of the path fails there,
			// null is returned without trying later roots.
			Transform found = Scenes.Find(root.transform, names[0]);
			if (found != null)
			{
				found = names.Length > 1 ? found.Find(names[1]) : found;
				return found == null ? null : found.gameObject;
			}
		}
		return null;
	}

	/// <summary>
	/// Depth-first, the node itself before its children; inactive objects are searched too.
	/// </summary>
	private static Transform Find(Transform transform, string name)
	{
		if (transform.gameObject.name == name)
		{
			return transform;
		}
		foreach (Transform child in transform)
		{
			Transform found = Scenes.Find(child, name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}
}
