/*
 * Collects first name, last name, email, gender and age on pages of widgets. Each enable clears
 * the inputs and shows page 0. The next button appears only while the three text fields are
 * non-empty, which the public OnLabelUpdated checks. Pressing next moves to page 1 and appends one
 * brace-wrapped, comma-separated line to a file and to a backup file under the persistent data
 * path.
 */
using System.IO;
using UnityEngine;

public class RegistrationPanel : MonoBehaviour
{
	[SerializeField]
	private UILabel m_firstName;
	[SerializeField]
	private UILabel m_lastName;
	[SerializeField]
	private UILabel m_email;
	[SerializeField]
	private UILabel m_gender;
	[SerializeField]
	private UILabel m_age;
	[SerializeField]
	private UIButton m_nextButton;
	private int m_pageIndex;
	[SerializeField]
	private UIWidget[] m_pages;
	[SerializeField]
	private UIButton m_quitButton;

	private void Awake()
	{
		EventDelegate.Add(this.m_nextButton.onClick, new EventDelegate.Callback(this.OnNextButtonPressed));
		EventDelegate.Add(this.m_quitButton.onClick, new EventDelegate.Callback(this.OnQuitButtonPressed));
	}

	private void OnEnable()
	{
		this.ResetForms();
		this.SetPage(0);
	}

	private void OnDisable()
	{
	}

	private void SetPage(int page)
	{
		this.m_pageIndex = page;
		int count = this.m_pages.Length;
		for (int i = 0; i < count; i++)
		{
			// Exactly one page is active, and an index outside the array hides them all.
			this.m_pages[i].gameObject.SetActive(i == this.m_pageIndex);
		}
	}

	private void ResetForms()
	{
		this.m_firstName.text = string.Empty;
		// The label and its UIInput value are cleared together so the two stay in step.
		this.m_firstName.GetComponent<UIInput>().value = string.Empty;
		this.m_lastName.text = string.Empty;
		this.m_lastName.GetComponent<UIInput>().value = string.Empty;
		this.m_email.text = string.Empty;
		this.m_email.GetComponent<UIInput>().value = string.Empty;
		this.m_gender.text = string.Empty;
		// Gender and age have only their labels cleared, not any input component.
		this.m_age.text = string.Empty;
		// Re-checks the required fields, which hides the next button after a reset.
		this.OnLabelUpdated();
	}

	public void OnLabelUpdated()
	{
		bool active = this.m_firstName.text != string.Empty && this.m_lastName.text != string.Empty && this.m_email.text != string.Empty;
		this.m_nextButton.gameObject.SetActive(active);
	}

	private void OnNextButtonPressed()
	{
		this.SetPage(1);
		// Values are joined without quoting. For example, A, B, E, F and 30 produce "{A, B, E, F,
		// 30},", so a comma typed into a field cannot be told apart from a separator.
		string line = string.Concat(new string[]
		{
			"{",
			this.m_firstName.text,
			", ",
			this.m_lastName.text,
			", ",
			this.m_email.text,
			", ",
			this.m_gender.text,
			", ",
			this.m_age.text,
			"},"
		});
		this.WriteToFile("RegistrationInfo.txt", line);
		this.WriteToFile("RegistrationInfoBackup.txt", line);
	}

	private void WriteToFile(string fileName, string line)
	{
		string path = Application.persistentDataPath + "/" + fileName;
		// An existing file is appended to, and a missing one is created. Seeking to the end of a
		// new file changes nothing, because the file starts empty.
		if (File.Exists(path))
		{
			StreamWriter streamWriter = File.AppendText(path);
			streamWriter.WriteLine(line);
			streamWriter.Close();
		}
		else
		{
			StreamWriter streamWriter = File.CreateText(path);
			streamWriter.BaseStream.Seek(0L, SeekOrigin.End);
			streamWriter.WriteLine(line);
			streamWriter.Close();
		}
	}

	private void OnQuitButtonPressed()
	{
		PanelManager.Instance.SwitchPanel(base.gameObject, "InitialHeroSelectPanel");
	}
}
