using UnityEngine;

/// <summary>
/// Shows and hides the scene's panels, its children, by name.
/// </summary>
public class PanelManager : MonoBehaviour
{
	private static PanelManager m_instance;

	public static PanelManager Instance
	{
		get
		{
			return PanelManager.m_instance;
		}
	}

	private void Awake()
	{
		PanelManager.m_instance = this;
	}

	public void SwitchPanel(GameObject from, string panelName)
	{
		from.SetActive(false);
		this.AddPanel(panelName);
	}

	/// <summary>
	/// Shows the named panel over the others.
	/// </summary>
	public GameObject AddPanel(string panelName)
	{
		GameObject panel = base.transform.Find(panelName).gameObject;
		panel.SetActive(true);
		return panel;
	}

	public void RemovePanel(GameObject panel)
	{
		panel.SetActive(false);
	}
}
