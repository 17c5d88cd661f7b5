/*
 * Singleton kept across scenes that holds all user state and stores it as one JSON string in
 * PlayerPrefs under SaveKey. Awake loads the cat master from a CSV beside the app, then the save,
 * and fills any missing part with defaults. Mutating methods change data and call Save, which
 * writes user data, stars, the coupling list and item rows together. Level comes from the star
 * total of both modes, and dress items are signed counts keyed by type and number.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using ObveZa.MonoBehaviour.WWW.Json;

/// <summary>
/// ユーザーデータ（PlayerPrefs に JSON で保存）。シーンをまたいで残るシングルトン
/// </summary>
public class SaveData : MonoBehaviour
{
	public const string SaveKey = "SaveData";
	// 星いくつでレベルが 1 上がるか
	public const int StarsPerLevel = 5;

	public static SaveData instance;

	public UserData data;
	public StageStarsData stageStarsData;
	public List<CouplingCat> couplingCatList;
	public List<Tbl_User_Item> tbl_user_catList = new List<Tbl_User_Item>();
	public List<Mst_Cat> mst_catList;
	public ORMAccess oRMAccess;
	public ORMAccess oRMAccessMst;

	public enum PlayUnlockType
	{
		Diamond,
	}

	public enum UseFlag
	{
		Have,
		Use,
	}

	[Serializable]
	public class UserData
	{
		public string userName = "Player";
		public int level = 1;
		public double playTime;
		public List<int> stageStars = new List<int>();
		public int playLockStage = 15;
		public int chancePoint = 5;
		public int addChance;
		public int diamondPoint;
		public int coinNum;
		public int eventCoinNum;
		public int continuePoint;
		public int eventContinueTicket;
		public int hammerPoint;
		public int rainbowPoint;
		public int slowPoint;
		public int bombPoint;
		public int crossPoint;
		public int movePlus;
		public int shuffleNum;
		public int exchangeNum;
		public int catCapacityCurrent = 10;
		public int babyCatCapacityCurrent = 3;
		public int dressCapacity = 1;
		public int dressGachaTicket;
		public int gachaFree;
		public int isPurchase;
		public int itemUseTotal;
		public int stageClearTotal;
		public int stageGameOverTotal;
		public int eventScore;
		public int weeklyEventScore;
		public int battleEventScore;
		public int homeCatNo = 1;
		public int homeCatIdentityNo;
		// 次の配合までの秒数
		public float couplingTime;
		// 着せ替えアイテム "種類:番号" → 個数（負 = 着用中）
		public Dictionary<string, int> dress = new Dictionary<string, int>();
	}

	[Serializable]
	public class StageStarsData
	{
		public List<int> difficult = new List<int>();
	}

	[Serializable]
	public class CouplingCat
	{
		public int catNo;
	}

	/// <summary>
	/// PlayerPrefs に保存する全体
	/// </summary>
	class SaveFile
	{
		public UserData data;
		public StageStarsData stageStarsData;
		public List<CouplingCat> couplingCatList;
		public List<Tbl_User_Item> userItemList;
	}

	/// <summary>
	/// IncludeFields is needed because the saved types use public fields. System.Text.Json skips
	/// fields by default and would write empty objects.
	/// </summary>
	static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { IncludeFields = true };

	void Awake()
	{
		if (instance != null && instance != this) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		Load();
	}

	void Update()
	{
		// Play time grows every frame but is stored only when some call runs Save.
		data.playTime += Time.deltaTime;
	}

	/// <summary>
	/// 保存データを読み込む（なければ新規ユーザー）
	/// </summary>
	public void Load()
	{
		// Master data is read first; File.ReadAllText throws if the CSV is missing.
		oRMAccessMst = new ORMAccess(Path.Combine(AppContext.BaseDirectory, ORMAccess.MstCatFile));
		mst_catList = oRMAccessMst.mstCatList;

		string json = PlayerPrefs.HasKey(SaveKey) ? PlayerPrefs.GetString(SaveKey) : null;
		// No key or an empty string gives a fresh SaveFile, whose null members get the defaults
		// below.
		SaveFile file = string.IsNullOrEmpty(json) ? new SaveFile() : JsonSerializer.Deserialize<SaveFile>(json, jsonOptions);
		data = file.data ?? new UserData();
		stageStarsData = file.stageStarsData ?? new StageStarsData();
		couplingCatList = file.couplingCatList ?? new List<CouplingCat>();
		// The item list goes to ORMAccess by reference, and Save reads it back from there.
		oRMAccess = new ORMAccess(file.userItemList ?? new List<Tbl_User_Item>());
		// GetDataItemList builds a new filtered list, so tbl_user_catList does not see later
		// inserts until this runs again.
		LoadUserCat();
	}

	public void Save()
	{
		SaveFile file = new SaveFile();
		file.data = data;
		file.stageStarsData = stageStarsData;
		file.couplingCatList = couplingCatList;
		file.userItemList = oRMAccess.userItemList;
		PlayerPrefs.SetString(SaveKey, JsonSerializer.Serialize(file, jsonOptions));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// ステージの星を保存（mode 0 = 通常, 1 = 裏、stage は 1 から）。星は下がらない
	/// </summary>
	public bool StageSave(int mode, int stage, int stars)
	{
		// Any mode other than 1 writes to the normal list.
		List<int> list = (mode == 1) ? stageStarsData.difficult : data.stageStars;
		// 間の空いたステージは保存できない
		if (stage < 1 || stage > list.Count + 1) {
			return false;
		}
		// Example with 3 saved stages: stage 4 appends, stage 2 is overwritten only by more stars,
		// and stage 6 returns false without saving.
		if (stage == list.Count + 1) {
			list.Add(stars);
		} else if (list[stage - 1] < stars) {
			list[stage - 1] = stars;
		}
		Save();
		return true;
	}

	/// <summary>
	/// 獲得した星の合計からレベルを決める
	/// </summary>
	public void SetLevelFromStar(bool save)
	{
		int stars = 0;
		foreach (int s in data.stageStars) stars += s;
		foreach (int s in stageStarsData.difficult) stars += s;
		// Example: 12 stars in all give level 1 + 12 / 5 = 3, the same level that LevelMeter
		// shows.
		data.level = 1 + stars / StarsPerLevel;
		if (save) {
			Save();
		}
	}

	/// <summary>
	/// 遊べるステージを増やす（+15、35 のときは +25）
	/// </summary>
	public void AddPlayLockStage(PlayUnlockType type)
	{
		// Example: 20 goes to 35, then 35 goes to 60.
		data.playLockStage += (data.playLockStage == 35) ? 25 : 15;
		Save();
	}

	/// <summary>
	/// 配合をリセットする（time = 次の配合までの秒数、clear = 配合中のネコを外す）
	/// </summary>
	public void InitCouplingCat(float time, bool clear)
	{
		data.couplingTime = time;
		if (clear) {
			couplingCatList.Clear();
		}
		Save();
	}

	static string DressKey(DressUp.Type type, int itemNo)
	{
		// The key is the numeric type, a colon and the item number; type value 2 and item 5 give
		// 2:5.
		return (int)type + ":" + itemNo;
	}

	/// <summary>
	/// 着せ替えアイテムの個数（負 = 着用中, 正 = 所持, 0 = なし）
	/// </summary>
	public int GetDress(DressUp.Type type, int itemNo)
	{
		int num;
		// A missing key reads as 0.
		return data.dress.TryGetValue(DressKey(type, itemNo), out num) ? num : 0;
	}

	/// <summary>
	/// 着せ替えアイテムを 1 つ追加
	/// </summary>
	public void GetDressItem(DressUp.Type type, int itemNo)
	{
		int num = GetDress(type, itemNo);
		// Adds one and keeps the sign, so a worn item stays worn: -2 becomes -3 and 2 becomes 3.
		// Nothing is saved here.
		data.dress[DressKey(type, itemNo)] = (num < 0) ? num - 1 : num + 1;
	}

	/// <summary>
	/// 着る（Use、同じ種類の他のアイテムは脱ぐ）／脱ぐ（Have）
	/// </summary>
	public void SetDress(DressUp.Type type, int itemNo, UseFlag flag)
	{
		// The count without its sign; an item that is not held is left alone.
		int num = Math.Abs(GetDress(type, itemNo));
		if (num == 0) {
			return;
		}
		if (flag == UseFlag.Use) {
			string prefix = (int)type + ":";
			// Loops over a copy of the keys, so values are rewritten outside any enumeration of
			// the dictionary itself.
			foreach (string key in new List<string>(data.dress.Keys)) {
				if (key.StartsWith(prefix)) {
					// Every item of this type, this one included, becomes positive (taken off)
					// before this one is negated. Example: with 1:3 at -1, putting on 1:4 at 2
					// leaves 1:3 at 1 and 1:4 at -2.
					data.dress[key] = Math.Abs(data.dress[key]);
				}
			}
			num = -num;
		}
		data.dress[DressKey(type, itemNo)] = num;
		Save();
	}

	/// <summary>
	/// 着用中のアイテム数
	/// </summary>
	public int GetDressUseNum()
	{
		int count = 0;
		foreach (int num in data.dress.Values) {
			// Counts negative entries; when items are worn through SetDress, that is at most one
			// per type.
			if (num < 0) count++;
		}
		return count;
	}

	/// <summary>
	/// その種類のアイテムを着ているか
	/// </summary>
	public bool CheckDressUse(DressUp.Type type)
	{
		// The prefix includes the colon, so type 1 never matches keys of type 11.
		string prefix = (int)type + ":";
		foreach (KeyValuePair<string, int> pair in data.dress) {
			if (pair.Key.StartsWith(prefix) && pair.Value < 0) return true;
		}
		return false;
	}

	public Mst_Cat SearchCat(int catNo)
	{
		return oRMAccessMst.GetMstCat(catNo);
	}

	/// <summary>
	/// 所持ネコを DB から読み直す
	/// </summary>
	public void LoadUserCat()
	{
		tbl_user_catList = oRMAccess.GetDataItemList(ORMAccess.CategoryType.Cat);
	}

	/// <summary>
	/// ネコ・家具の取得ログをサーバーに送る
	/// </summary>
	public void SendGetCatData(int itemId, int scale, int param1, ORMAccess.CategoryType category)
	{
		// Posts the log with scale as user_state01 and param1 as user_state02, along with the
		// device id and item category.
		JsonOperation json = JsonManager.Create(@"http://api.example:8080/jewels12web/rest/history/insertUserGetItems",
			"device_id", Global.deviceId,
			"item_category", ((int)category).ToString(),
			"item_id", itemId.ToString(),
			"user_state01", scale.ToString(),
			"user_state02", param1.ToString(),
			"app_ver", "3");
		json.Start();
	}
}
