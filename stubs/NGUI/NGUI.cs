// Stand-in for the NGUI widget kit: widgets, buttons, inputs, grid, tweener, progress bar and strings,
// as plain state. UIButton.OnClick and EventDelegate.Execute are the host's, which plays the touches.
using System.Collections.Generic;
using UnityEngine;

public static class EventDelegate
{
	public delegate void Callback();

	public static void Add(List<EventDelegate.Callback> list, EventDelegate.Callback callback)
	{
		list.Add(callback);
	}

	public static void Set(List<EventDelegate.Callback> list, EventDelegate.Callback callback)
	{
		list.Clear();
		list.Add(callback);
	}

	public static void Execute(List<EventDelegate.Callback> list)
	{
		foreach (EventDelegate.Callback callback in list.ToArray())
		{
			callback();
		}
	}
}

public class UIWidget : MonoBehaviour
{
	/// <summary>
	/// The rebuilds a renderer would do.
	/// </summary>
	public int changeCount;

	public void MarkAsChanged()
	{
		this.changeCount++;
	}
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
	public string spriteName;

	public void MakePixelPerfect()
	{
		this.MarkAsChanged();
	}
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate.Callback> onClick = new List<EventDelegate.Callback>();
	public bool isEnabled = true;
	public Color defaultColor = Color.white;
	public Color hover = Color.white;
	public Color pressed = Color.white;
	public Color disabledColor = Color.white;
	public Color color = Color.white;

	public void UpdateColor(bool instant)
	{
		this.color = this.isEnabled ? this.defaultColor : this.disabledColor;
	}

	/// <summary>
	/// A touch: runs onClick only while the button is active and enabled.
	/// </summary>
	public void OnClick()
	{
		if (this.m_live && this.isEnabled)
		{
			EventDelegate.Execute(this.onClick);
		}
	}
}

public class UIInput : MonoBehaviour
{
	public List<EventDelegate.Callback> onChange = new List<EventDelegate.Callback>();
	public UILabel label;
	public int characterLimit;
	private string m_value = string.Empty;

	/// <summary>
	/// Keeps at most characterLimit characters (none is no limit), shows them on the label and runs onChange.
	/// </summary>
	public string value
	{
		get
		{
			return this.m_value;
		}
		set
		{
			this.m_value = this.characterLimit > 0 && value.Length > this.characterLimit ? value.Substring(0, this.characterLimit) : value;
			this.label.text = this.m_value;
			EventDelegate.Execute(this.onChange);
		}
	}
}

public class UIGrid : MonoBehaviour
{
	/// <summary>
	/// Lays the active children out in a column.
	/// </summary>
	public void Reposition()
	{
		int row = 0;
		foreach (Transform child in base.transform)
		{
			if (child.gameObject.activeSelf)
			{
				child.localPosition = new Vector3(0f, -40f * row++, 0f);
			}
		}
	}
}

/// <summary>
/// Runs its factor from 0 to 1 (forward) or back over its duration, then runs its finished callbacks.
/// </summary>
public class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float tweenFactor;
	public List<EventDelegate.Callback> onFinished = new List<EventDelegate.Callback>();
	private float m_direction;

	public void PlayForward()
	{
		this.m_direction = 1f;
	}

	public void PlayReverse()
	{
		this.m_direction = -1f;
	}

	public void SetOnFinished(EventDelegate.Callback callback)
	{
		EventDelegate.Set(this.onFinished, callback);
	}

	private void Update()
	{
		if (this.m_direction == 0f)
		{
			return;
		}
		this.tweenFactor = System.Math.Clamp(this.tweenFactor + this.m_direction * Time.deltaTime / this.duration, 0f, 1f);
		if (this.tweenFactor == (this.m_direction > 0f ? 1f : 0f))
		{
			this.m_direction = 0f;
			EventDelegate.Execute(this.onFinished);
		}
	}
}

public class UIProgressBar : MonoBehaviour
{
	public float value;
}

public static class NGUITools
{
	/// <summary>
	/// A new child with the prefab's name and component types.
	/// </summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject child = new GameObject(prefab.name);
		child.transform.parent = parent.transform;
		foreach (Component component in prefab.m_components)
		{
			child.AddComponent(component.GetType());
		}
		return child;
	}
}

public static class UICamera
{
	public static GameObject selectedObject;
}

public static class Localization
{
	/// <summary>
	/// The game's strings by key.
	/// </summary>
	public static Dictionary<string, string> dictionary = new Dictionary<string, string>();

	public static string Get(string key)
	{
		string text;
		return Localization.dictionary.TryGetValue(key, out text) ? text : key;
	}
}
