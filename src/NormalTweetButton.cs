///////////////////////////////////////////////////////////////////////////////
//! @file       NormalTweetButton.cs
//! @brief      通常ツイートボタンスクリプト
///////////////////////////////////////////////////////////////////////////////

using UnityEngine;
using System.Collections.Generic;
using Cross.Android;
using Cross.Android.Utility;

public class NormalTweetButton : MonoBehaviour {

	public bool InputFlag = true;
	public UILabel textLabel;
	public UIInput input;
	public string text;
	public MessageWindow errorWindow;
	public UILabel errorLabel;
	public GameObject target;
	public string methodName;
	public List<UISprite> socialIconList = new List<UISprite>();

	public bool twitterOnly;

	void Start ()
	{
		if(InputFlag)
		{
			input.value = text;
			textLabel.text = text;
		}
	}

	protected void OnClick ()
	{
		if (!Application.isPlaying) return;

        // Twitter is used when DiamondShop.ResultSocialLineFlag is false or twitterOnly is set,
        // and LINE otherwise. For example, flag true and twitterOnly false gives LINE.
        bool useTwitter = DiamondShop.ResultSocialLineFlag == false || twitterOnly;
		// Since && binds tighter than ||, this tests only whether the chosen app is installed. If
		// it is missing, the error text is picked by language, errorWindow is opened and nothing
		// is sent.
		if(useTwitter && !TwitterManager.IsExistApplication || !useTwitter && !LineManager.IsExistApplication){
			errorLabel.text = MainManager.instance.GetLanguageIsJapanese(false) ? "インストールしてないよ！" : "Not installed!";
			errorWindow.openFlag = true;
			return;
		}
		if(useTwitter){	// twitter
			// With InputFlag, the label text is sent, which Start seeded from text. Without it,
			// the fixed text field is sent as is.
			if(InputFlag)
			{
				// Passes this gameObject and the name "TweetSuccses", which is the method below.
				TwitterManager.Tweet(textLabel.text, gameObject,"TweetSuccses");
			}else{
				TwitterManager.Tweet(text, gameObject,"TweetSuccses");
			}
		}else{		// line
			if(InputFlag)
			{
				LineManager.SendMessage(textLabel.text, gameObject, "TweetSuccses");
			}else{
				LineManager.SendMessage(text, gameObject,"TweetSuccses");
			}
		}
	}

	void TweetSuccses ()
	{
		// Forwarding happens only when a target is set and methodName differs from the empty
		// string.
		if (target != null && methodName != string.Empty)
		{
			target.SendMessage(methodName);
		}
	}
}
