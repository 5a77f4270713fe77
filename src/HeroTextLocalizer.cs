/*
 * Each time the component is enabled, sets the attached label's text to the localized string of
 * the first entry whose hero matches the current hero; with no match, the label keeps its text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class HeroTextLocalizer : MonoBehaviour
{
    [Serializable]
    public struct HeroLocalization
    {
        public CharacterManager.Characters Hero;
        public String LocalizationId;
    }

    [SerializeField]
    private List<HeroLocalization> m_localizations;
    private UILabel m_label;

    private void Awake()
    {
        // Awake runs before the first OnEnable, so the label is cached before OnEnable needs it.
        m_label = GetComponent<UILabel>();
    }

    private void OnEnable()
    {
        int count = m_localizations.Count;
        for (int i = 0; i < count; ++i)
        {
            HeroLocalization localization = m_localizations[i];
            if (localization.Hero == GameState.CurrentHero)
            {
                m_label.text = Localization.Get(localization.LocalizationId);
                // Stopping here means the first matching entry wins, and later duplicates for the
                // same hero are ignored.
                break;
            }
        }
    }
}
