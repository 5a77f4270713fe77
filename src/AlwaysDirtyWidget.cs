using UnityEngine;

/// <summary>
/// Ensures Awake always finds a widget.
/// </summary>
[RequireComponent(typeof(UIWidget))]
public class AlwaysDirtyWidget : MonoBehaviour
{
    private UIWidget m_widget;
	// Use this for initialization
	void Awake()
    {
        m_widget = GetComponent<UIWidget>();
	}
	
	// Update is called once per frame
	void Update()
    {
        // Rebuilds every frame, even when nothing reports a change.
        m_widget.MarkAsChanged();
	}
}
