/*
 * Shows the briefing for the mission chosen in MissionTracker. On enable, the panel reads the
 * selected mission, and the CurrentMission setter fills the header, objective and reward labels
 * before the localized brief is set. The OK button switches to the gameplay panel, starts
 * gameplay, plays a confirm sound and raises a static event.
 */
using UnityEngine;

public class MissionObjectivesPanel : MonoBehaviour
{
    public delegate void MissionObjectivesPanelHandler();

    [SerializeField]
    private UILabel m_headerLabel;

    [SerializeField]
    private UILabel m_objectivesLabel;

    [SerializeField]
    private UILabel m_rewardLabel;

    [SerializeField]
    private UIButton m_okButton;

    [SerializeField]
    private UILabel m_missionBriefLabel;

    private AvailableMission m_currentMission;


    public static event MissionObjectivesPanelHandler OnObjectivesPanelRemoved;


    public AvailableMission CurrentMission
    {
        get
        {
            return this.m_currentMission;
        }
        set
        {
            this.m_currentMission = value;
            // Assigning a mission refreshes the labels at once; assigning null leaves the previous
            // text in place.
            this.UpdateDisplay();
        }
    }

    private void Awake()
    {
        // Registering in Awake adds the click handler once per instance rather than on every
        // enable.
        EventDelegate.Add(this.m_okButton.onClick, new EventDelegate.Callback(this.OnOkButtonClick));
    }

    private void OnEnable()
    {
        if (MissionTracker.Instance != null)
        {
            this.CurrentMission = MissionTracker.Instance.SelectedMission;

            if (this.CurrentMission != null)
            {
                // The brief key joins the upper-cased hotspot id and current mission data id, so
                // "h1" and "m2" give "H1_M2_BRIEF".
                string missionBrief = this.CurrentMission.HotspotId.ToUpper() + "_" + MissionManager.Instance.CurrentMissionData.Id.ToUpper() + "_BRIEF";
                this.m_missionBriefLabel.text = Localization.Get(missionBrief);
            }
        }
    }

    private void OnDisable()
    {
    }

    private void OnOkButtonClick()
    {
        PanelManager.Instance.SwitchPanel(this.gameObject, "GameplayPanel");

        GameplayManager.Instance.StartGameplay();

        SfxLibrary.Instance.OnUiConfirm();

        if (OnObjectivesPanelRemoved != null)
        {
            // The event is static, so subscribers hear it from any instance; the null check skips
            // raising it when nobody listens.
            OnObjectivesPanelRemoved();
        }
    }

    private void UpdateDisplay()
    {
        if (this.CurrentMission == null)
        {
            return;
        }

        this.m_headerLabel.text = this.CurrentMission.LocationName;

        HotspotData hotspotData = MissionTracker.Instance.GetHotspotDataById(this.CurrentMission.HotspotId);

        // Any forced index of zero or more overrides the hero's own progress at this hotspot; a
        // negative index falls back to the hero's current mission.
        MissionData missionData =
            MissionTracker.Instance.CurrentForcedMissionIndex >= 0
            ? hotspotData.GetMissionDataForIndex(MissionTracker.Instance.CurrentForcedMissionIndex)
            : hotspotData.GetCurrentMissionDataForCharacter(GameState.CurrentHero);

        this.m_objectivesLabel.text = missionData.PrimaryObjective.Name;
        // "n0" adds group separators and no decimals, so 1500 shows as "+1,500" under an en-US
        // culture.
        this.m_rewardLabel.text = "+" + this.m_currentMission.BaseExperienceValue.ToString("n0");
    }
}
