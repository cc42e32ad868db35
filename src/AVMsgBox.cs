using System;
using UnityEngine;

/// <summary>
/// The game's dialog: a title, a text, and Yes and No or OK. A button closes it, then calls back with its
/// answer.
/// </summary>
public class AVMsgBox : MonoBehaviour
{
	public static AVMsgBox Instance;

	public GameObject Panel;
	public tk2dTextMesh Title;
	public tk2dTextMesh Text;
	public tk2dUIItem YesButton;
	public tk2dUIItem NoButton;
	public tk2dUIItem OkButton;

	private Action<AVMsgBoxResponse> m_Callback;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		YesButton.OnClick += delegate { Answer(AVMsgBoxResponse.YES); };
		NoButton.OnClick += delegate { Answer(AVMsgBoxResponse.NO); };
		OkButton.OnClick += delegate { Answer(AVMsgBoxResponse.OK); };
	}

	public static void Show(string title, string text, AVMsgBoxType type, Action<AVMsgBoxResponse> callback)
	{
		Instance.Title.text = title;
		Instance.Text.text = text;
		Instance.YesButton.gameObject.SetActive(type == AVMsgBoxType.YES_NO);
		Instance.NoButton.gameObject.SetActive(type == AVMsgBoxType.YES_NO);
		Instance.OkButton.gameObject.SetActive(type == AVMsgBoxType.OK);
		Instance.m_Callback = callback;
		Instance.Panel.SetActive(true);
	}

	public static bool IsShowingDialog()
	{
		return Instance.Panel.activeSelf;
	}

	private void Answer(AVMsgBoxResponse response)
	{
		Panel.SetActive(false);
		m_Callback(response);
	}
}
