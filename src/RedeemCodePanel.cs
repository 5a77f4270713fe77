/*
 * Screen for redeeming a code split across several fixed-length input fields. Filling a field
 * moves focus to the next one, and the redeem button is enabled only when every field is exactly
 * at its character limit. Redeem joins the fields in order and posts them with an app id and a
 * device id. The coroutine maps 400 and 403 errors to messages and, on success, shows the
 * response's unlock_code value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RedeemCodePanel : MonoBehaviour
{
	private const string POST_URL = "https://www.redeem-service.example/code_redemption_api.php";
	private const string APP_ID = "1";
	private const string ERROR_403 = "403 Forbidden";
	private const string ERROR_400 = "400 Bad Request";
	private string m_deviceId;
	public UIButton m_backButton;
	public UIButton m_redeemButton;
	public UILabel m_codeLabel;
	public List<UIInput> m_inputFields;
	public UILabel m_responseLabel;

	private void Awake()
	{
		EventDelegate.Add(this.m_backButton.onClick, new EventDelegate.Callback(this.OnBackButtonPressed));
		EventDelegate.Add(this.m_redeemButton.onClick, new EventDelegate.Callback(this.OnRedeemButtonPressed));
		// A new number from 0 to 49999 is drawn each time the panel awakes, so the id is not
		// stable across launches.
		this.m_deviceId = "TestID_" + UnityEngine.Random.Range(0, 50000);
		int count = this.m_inputFields.Count;
		for (int i = 0; i < count; i++)
		{
			// Copied on each iteration so that every closure captures its own index instead of the
			// shared loop variable.
			int fieldIndex = i;
			EventDelegate.Add(this.m_inputFields[i].onChange, delegate
			{
				this.OnInputFieldChanged(fieldIndex);
			});
			this.m_inputFields[i].label.text = string.Empty;
		}
		this.m_redeemButton.isEnabled = this.IsValidCodeFormat();
	}

	private void OnInputFieldChanged(int fieldIndex)
	{
		UnityEngine.Debug.Log("OnInputFieldChanged::" + fieldIndex);
		// The last field never advances focus. For example, with fields limited to 4 characters,
		// typing the fourth character into field 0 selects field 1.
		if (fieldIndex < this.m_inputFields.Count - 1 && this.m_inputFields[fieldIndex].label.text.Length == this.m_inputFields[fieldIndex].characterLimit)
		{
			UICamera.selectedObject = this.m_inputFields[fieldIndex + 1].gameObject;
		}
		this.m_redeemButton.isEnabled = this.IsValidCodeFormat();
	}

	private bool IsValidCodeFormat()
	{
		int count = this.m_inputFields.Count;
		for (int i = 0; i < count; i++)
		{
			// Each field's length must equal its limit exactly, and a list with no fields counts
			// as valid.
			if (this.m_inputFields[i].label.text.Length != this.m_inputFields[i].characterLimit)
			{
				return false;
			}
		}
		return true;
	}

	private void OnEnable()
	{
		this.m_responseLabel.text = string.Empty;
	}

	private void OnBackButtonPressed()
	{
		PanelManager.Instance.SwitchPanel(base.gameObject, "OptionsPanel");
		SfxLibrary.Instance.OnUiBack();
	}

	private void OnRedeemButtonPressed()
	{
		string code = string.Empty;
		int count = this.m_inputFields.Count;
		for (int i = 0; i < count; i++)
		{
			code += this.m_inputFields[i].label.text;
		}
		base.StartCoroutine(this.RedeemCode(code));
		SfxLibrary.Instance.OnUiConfirm();
	}

	private IEnumerator RedeemCode(string code)
	{
		WWWForm form = new WWWForm();
		form.AddField("rw_app_id", APP_ID);
		form.AddField("code", code);
		form.AddField("device_id", this.m_deviceId);
		WWW response = new WWW(POST_URL, form);
		// Yielding the WWW object suspends the coroutine until the request finishes.
		yield return response;
		if (response.error != null)
		{
			// Errors are matched by substring, and any other error is only logged, leaving the
			// label unchanged.
			if (response.error.Contains(ERROR_400))
			{
				this.m_responseLabel.text = "Invalid code";
				SfxLibrary.Instance.OnUiDeny();
			}
			else if (response.error.Contains(ERROR_403))
			{
				this.m_responseLabel.text = "Code has already been redeemed";
				SfxLibrary.Instance.OnUiDeny();
			}
			UnityEngine.Debug.Log(response.error);
		}
		else
		{
			UnityEngine.Debug.Log(response.text);
			// A Hashtable returns null for a missing key, so the response must carry unlock_code
			// for ToString to succeed.
			Hashtable responseTable = (Hashtable)MiniJSON.jsonDecode(response.text);
			this.HandleUnlockCode(responseTable["unlock_code"].ToString());
			SfxLibrary.Instance.OnUiUnlockUpgrade();
		}
	}

	private void HandleUnlockCode(string unlockCode)
	{
		this.m_responseLabel.text = unlockCode;
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			this.OnBackButtonPressed();
		}
	}
}
