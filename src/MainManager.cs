/*
 * Singleton kept across scenes that holds the language flag, the cat atlas and the ad component,
 * and only logs sound and BGM requests. Later copies destroy themselves in Awake. Other code
 * raises updateUserOuchiInfo, and the next Update then sends the user status to the server once.
 */
using UnityEngine;
using System.Collections.Generic;
using Cross.Android.Ad;

/// <summary>
/// ゲーム全体の管理（言語・サウンド・ネコのアトラス）。シーンをまたいで残るシングルトン
/// </summary>
public class MainManager : MonoBehaviour
{
	public enum SoundType
	{
		BuyItem,
		GameOver,
		GetDiamond,
		GetNewCat,
		RestTouchBonus,
		StageClear,
		UseHammer,
	}

	public enum BgmType
	{
		BgmGame,
	}

	public static MainManager instance;

	public CatAtlasList catAtlasList;
	public bool japanese = true;
	// ネコ機能（クリア時のネコ演出、ステージのネコ）
	public bool catFlag = true;
	// おうち情報をサーバーに送る
	public bool updateUserOuchiInfo;
	// 言語で切り替える画像（日本語は名前の末尾が "_jp"）
	public List<UISprite> translationSprites = new List<UISprite>();
	public MessageWindow informationDialog;
	public AdController specialAd;

	public BgmType bgm;
	public float bgmVolume = 1f;

	void Awake()
	{
		if (instance != null && instance != this) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		// Falls back to a CatAtlasList on the same object when none is assigned.
		if (catAtlasList == null) {
			catAtlasList = GetComponent<CatAtlasList>();
		}
	}

	void Update()
	{
		// おうち情報（表示中のネコ）が変わったらサーバーに送る
		if (updateUserOuchiInfo) {
			// The flag is cleared before sending, so each raise of the flag gives one request.
			updateUserOuchiInfo = false;
			SaveData.UserData data = SaveData.instance.data;
			// The star total counts normal stages only, and stageStars.Count is sent as the number
			// of stages.
			int stars = 0;
			foreach (int s in data.stageStars) stars += s;
			Service.UpdateUserStatus(null, null, null, "3", Global.deviceId, string.Empty, data.userName, data.stageStars.Count, data.playTime, 0, stars, data.level, 0, 0, data.diamondPoint,
				string.Empty, string.Empty, string.Empty, string.Empty, false, string.Empty, data.homeCatNo, 0);
		}
	}

	public bool GetLanguageIsJapanese(bool b = false)
	{
		return japanese;
	}

	public string GetFacebookButtonLabel()
	{
		if (string.IsNullOrEmpty(FB.UserId)) {
			return japanese ? "Facebookにログイン" : "Log in to Facebook";
		}
		return japanese ? "Facebookからログアウト" : "Log out of Facebook";
	}

	/// <summary>
	/// 言語に合わせて画像を切り替える
	/// </summary>
	public void AllSpriteTranslationInit()
	{
		foreach (UISprite sprite in translationSprites) {
			if (sprite == null) continue;
			// A trailing _jp is stripped first so repeated calls never stack it. For example,
			// btn_jp becomes btn, then btn_jp again in Japanese or btn in English.
			string name = sprite.spriteName.EndsWith("_jp") ? sprite.spriteName.Substring(0, sprite.spriteName.Length - 3) : sprite.spriteName;
			sprite.spriteName = japanese ? name + "_jp" : name;
		}
	}

	/// <summary>
	/// ネコ・家具をもらう（DB に追加して取得ログを送る）
	/// </summary>
	public void GetCatGift(ORMAccess.CategoryType category, int itemId, int scale)
	{
		// Logs the gift to the server, then adds a Waiting row, which also saves the file.
		SaveData.instance.SendGetCatData(itemId, scale, 0, category);
		SaveData.instance.oRMAccess.InsertDataItem(category, itemId, scale, 0, 0, 0, 0, ORMAccess.UseFlagType.Waiting);
	}

	/// <summary>
	/// お知らせダイアログを開く（context: 2 = リザルト）
	/// </summary>
	public void OpenInformationDialog(int context)
	{
		// context is only logged; every call sets openFlag on the dialog when one is assigned.
		Debug.Log("OpenInformationDialog " + context);
		if (informationDialog != null) {
			informationDialog.openFlag = true;
		}
	}

	/// <summary>
	/// 指定の広告を読み込んで出す
	/// </summary>
	public void PlaySpecialAd(AdSetting adSetting)
	{
		// Created on this object on first use and reused after that.
		if (specialAd == null) {
			specialAd = gameObject.AddComponent<AdController>();
		}
		specialAd.adSetting = adSetting;
		specialAd.Load();
		specialAd.Show(null);
	}

	public void PlaySound(SoundType type)
	{
		Debug.Log("PlaySound " + type);
	}

	public void SetBGM(BgmType type)
	{
		bgm = type;
		// A new BGM resets the volume to full; SetHalfVolumeBGM later halves it.
		bgmVolume = 1f;
		Debug.Log("SetBGM " + type);
	}

	public void SetHalfVolumeBGM()
	{
		bgmVolume = 0.5f;
		Debug.Log("SetHalfVolumeBGM " + bgm);
	}
}
