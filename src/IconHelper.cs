/// <summary>
/// Names of the atlas sprites for icons.
/// </summary>
public static class IconHelper
{
	/// <summary>
	/// A skill's sprite is named after its upgrade type, e.g. "Shockwave" is "icon_skill_shockwave".
	/// </summary>
	public static string GetSpriteNameForSkillId(string skillId)
	{
		return "icon_skill_" + skillId.ToLower();
	}
}
