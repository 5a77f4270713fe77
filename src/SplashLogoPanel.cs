/*
 * Fades a logo in, then leaves after m_waitTime seconds, or on the first click once the fade-in
 * has finished. Exit plays the fade backward and, when it ends, hides this object and activates
 * the splash panel. m_exiting keeps the timed exit and the click exit from both running.
 */
using UnityEngine;

public class SplashLogoPanel : MonoBehaviour
{
	[SerializeField]
	private UITweener m_alphaTween;
	private bool m_canExit;
	private bool m_exiting;
	[SerializeField]
	private GameObject m_splashPanel;
	[SerializeField]
	private float m_waitTime = 1f;

	private void OnEnable()
	{
		this.m_alphaTween.PlayForward();
		this.m_alphaTween.SetOnFinished(new EventDelegate.Callback(this.OnAlphaTweenFinished));
	}

	private void OnAlphaTweenFinished()
	{
		this.m_canExit = true;
		base.Invoke("Exit", this.m_waitTime);
	}

	private void Update()
	{
		if (Input.GetMouseButtonDown(0) && this.m_canExit)
		{
			this.Exit();
		}
	}

	private void Exit()
	{
		if (this.m_exiting)
		{
			return;
		}
		// Cancels the pending timed exit when a click gets here first.
		base.CancelInvoke("Exit");
		this.m_alphaTween.PlayReverse();
		this.m_alphaTween.SetOnFinished(new EventDelegate.Callback(this.OnExitComplete));
		this.m_exiting = true;
	}

	private void OnExitComplete()
	{
		base.gameObject.SetActive(false);
		this.m_splashPanel.SetActive(true);
	}
}
