/*
 * Popup telling the player they lack a currency. Display adds the panel through PanelManager and
 * sets its display type, and the type's setter rewrites the description label. Close or Escape
 * removes the panel, while get-more swaps it for the store popup.
 */
using UnityEngine;

public class NotEnoughPanel : MonoBehaviour
{
	public enum DisplayType
	{
		Premium,
		Experience
	}

	private NotEnoughPanel.DisplayType m_panelDisplayType;
	[SerializeField]
	private UILabel m_descriptionLabel;
	[SerializeField]
	private UIButton m_closeButton;
	[SerializeField]
	private UIButton m_getMoreButton;

	public NotEnoughPanel.DisplayType PanelDisplayType
	{
		get
		{
			return this.m_panelDisplayType;
		}
		set
		{
			this.m_panelDisplayType = value;
			this.OnPanelDisplayTypeSet();
		}
	}

	private void Awake()
	{
		EventDelegate.Add(this.m_closeButton.onClick, new EventDelegate.Callback(this.OnCloseButtonPressed));
		EventDelegate.Add(this.m_getMoreButton.onClick, new EventDelegate.Callback(this.OnGetMoreButtonPressed));
	}

	public static void Display(NotEnoughPanel.DisplayType displayType)
	{
		GameObject panelObject = PanelManager.Instance.AddPanel("NotEnoughPanel");
		NotEnoughPanel panel = panelObject.GetComponent<NotEnoughPanel>();
		// The label only updates because this assigns the property rather than the field.
		panel.PanelDisplayType = displayType;
	}

	private void OnPanelDisplayTypeSet()
	{
		// Only the two enum values are handled, and any other value leaves the label unchanged.
		switch (this.m_panelDisplayType)
		{
		case NotEnoughPanel.DisplayType.Experience:
			this.m_descriptionLabel.text = "YOU NEED MORE EXCELSIORBS TO DO THAT!";
			break;
		case NotEnoughPanel.DisplayType.Premium:
			this.m_descriptionLabel.text = "YOU NEED MORE HERO SHIELDS TO DO THAT!";
			break;
		}
	}

	private void OnCloseButtonPressed()
	{
		PanelManager.Instance.RemovePanel(base.gameObject);
		SfxLibrary.Instance.OnUiBack();
	}

	private void OnGetMoreButtonPressed()
	{
		PanelManager.Instance.SwitchPanel(base.gameObject, "StorePopupPanel");
		SfxLibrary.Instance.OnUiConfirm();
	}

	private void Update()
	{
		// Escape behaves like the close button, which in Unity also covers the Android back key.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			this.OnCloseButtonPressed();
		}
	}
}
