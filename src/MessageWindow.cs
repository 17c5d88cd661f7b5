/*
 * Opens and closes a window object through openFlag and reports the open one frame later. Setting
 * it true on a hidden window arms opening, and the next Update sets opened and calls openFinish
 * once. Closing clears both, and setting it true on a window already shown does not rearm it.
 */
using UnityEngine;

/// <summary>
/// メッセージウィンドウ。openFlag で window を開け閉めし、開いた次のフレームに openFinish を呼ぶ
/// </summary>
public class MessageWindow : MonoBehaviour
{
	public GameObject window;
	public UILabel textLabel;
	// 開き終わったときに呼ぶ
	public System.Action openFinish;
	// 開き終わってから閉じるまで true
	public bool opened;

	bool opening;

	public bool openFlag
	{
		get { return window.activeSelf; }
		set {
			if (value && !window.activeSelf) {
				opening = true;
				opened = false;
			} else if (!value) {
				opening = false;
				opened = false;
			}
			window.SetActive(value);
		}
	}

	public string text
	{
		set { textLabel.text = value; }
	}

	void Update()
	{
		if (!opening) return;

		opening = false;
		opened = true;
		if (openFinish != null) {
			openFinish();
		}
	}

	public void Open()
	{
		openFlag = true;
	}

	public void Close()
	{
		openFlag = false;
	}

	public bool GetWindowActiveInHierarchy()
	{
		return window.activeInHierarchy;
	}
}
