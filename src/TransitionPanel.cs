using System;
using UnityEngine;

/// <summary>
/// Full-screen overlay that fades in over a change of screens and fades out again.
/// </summary>
public class TransitionPanel : MonoBehaviour
{
	[SerializeField]
	private UITweener m_overlayTween;
	private Action m_onCovered;
	private Action m_onFinished;
	private static TransitionPanel m_instance;

	public static TransitionPanel Instance
	{
		get
		{
			return TransitionPanel.m_instance;
		}
	}

	private void Awake()
	{
		TransitionPanel.m_instance = this;
	}

	/// <summary>
	/// After the delay the overlay fades in, onCovered runs, it fades out and onFinished runs; either may
	/// be null.
	/// </summary>
	public void Enter(Action onCovered, Action onFinished, float delay)
	{
		this.m_onCovered = onCovered;
		this.m_onFinished = onFinished;
		base.Invoke("FadeIn", delay);
	}

	private void FadeIn()
	{
		this.m_overlayTween.PlayForward();
		this.m_overlayTween.SetOnFinished(new EventDelegate.Callback(this.OnCovered));
	}

	private void OnCovered()
	{
		if (this.m_onCovered != null)
		{
			this.m_onCovered();
		}
		this.m_overlayTween.PlayReverse();
		this.m_overlayTween.SetOnFinished(new EventDelegate.Callback(this.OnFinished));
	}

	private void OnFinished()
	{
		if (this.m_onFinished != null)
		{
			this.m_onFinished();
		}
	}
}
