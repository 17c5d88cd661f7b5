/*
 * Drives one cat sprite. A timed motion state picks the sprite name, and when its timer runs out
 * the motion passes to its configured next motion. Touch motions move the cat toward a point at
 * constant velocity over the motion time. The cage setters load the number, identity, scale and
 * use flag before swapping the atlas. Scale and facing combine in localScale.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ネコ 1 匹の表示と動き。モーションは CatMotion[(int)motionType] の motionTime 秒で nextMotionType に移る（0 は続けたまま）
/// </summary>
public class CatManager : MonoBehaviour
{
	public enum MotionType
	{
		Stroke = 0,
		Eat = 1,
		Wait = 2,
		NailWall = 3,
		Tail = 4,
		Down = 5,
		TouchWalk = 11,
		TouchRun = 12,
		Sleep = 24,
		None = 25,
	}

	/// <summary>
	/// 持っているネコの状態（CatIcon.useFlag）
	/// </summary>
	public enum UseFlag
	{
		Waiting,
		Use,
		Exchanging,
		Mixing,
		Mixed,
	}

	[System.Serializable]
	public class CatMotionData
	{
		public float motionTime;
		public MotionType nextMotionType = MotionType.Wait;
	}

	// MotionType の値ごとに 1 つ
	public List<CatMotionData> CatMotion = CreateMotionList();
	public MotionType motionType = MotionType.Wait;
	public UISprite catSprite;
	public float scale = 1f;
	public int catNo = 1;
	public int identityNo;
	public int useFlag;
	// 壁で爪とぎをしない
	public bool nonWall;
	// これより遠ければ走る
	public float runDistance = 200f;

	int direction = 1;
	/// <summary>
	/// Seconds left in the current motion; 0 or less means the motion holds until it is changed.
	/// </summary>
	float motionTimer;
	Vector3 velocity;

	static List<CatMotionData> CreateMotionList()
	{
		List<CatMotionData> list = new List<CatMotionData>();
		for (int i = 0; i <= (int)MotionType.None; i++) {
			list.Add(new CatMotionData());
		}
		// 一度きりのしぐさ（歩いた先では食べる）
		list[(int)MotionType.Stroke].motionTime = 1f;
		list[(int)MotionType.Eat].motionTime = 1f;
		list[(int)MotionType.TouchWalk].motionTime = 1f;
		list[(int)MotionType.TouchWalk].nextMotionType = MotionType.Eat;
		list[(int)MotionType.TouchRun].motionTime = 1f;
		list[(int)MotionType.TouchRun].nextMotionType = MotionType.Eat;
		return list;
	}

	void Update()
	{
		if (motionTimer <= 0) {
			return;
		}

		// Clamped so the last frame moves only the time left: with 0.05 s left, a 0.1 s frame
		// moves 0.05 s and lands on the target.
		float time = Mathf.Min(Time.deltaTime, motionTimer);
		motionTimer -= Time.deltaTime;
		if (motionType == MotionType.TouchWalk || motionType == MotionType.TouchRun) {
			transform.localPosition += velocity * time;
		}

		if (motionTimer <= 0) {
			ChangeMotion(CatMotion[(int)motionType].nextMotionType);
		}
	}

	/// <summary>
	/// モーションを変える（同じモーションならそのまま）
	/// </summary>
	public void ChangeMotion(MotionType type)
	{
		// Runs before the equality test, so NailWall becomes Wait and does nothing when the cat is
		// already waiting.
		if (nonWall && type == MotionType.NailWall) {
			type = MotionType.Wait;
		}
		if (type == motionType) {
			return;
		}

		motionType = type;
		motionTimer = CatMotion[(int)type].motionTime;
		UpdateSprite();
	}

	/// <summary>
	/// pos（親の中の位置）へ歩くか走るかで motionTime 秒で行き、着いたら nextMotionType
	/// </summary>
	public void SetTouchVelocity(Vector3 pos)
	{
		Vector3 move = pos - transform.localPosition;
		// With runDistance 200, a point 300 away runs and one 150 away walks.
		MotionType type = move.magnitude > runDistance ? MotionType.TouchRun : MotionType.TouchWalk;
		float time = CatMotion[(int)type].motionTime;
		// A zero time would divide by zero below, so the cat jumps straight there.
		if (time <= 0) {
			transform.localPosition = pos;
			ChangeMotion(CatMotion[(int)type].nextMotionType);
			return;
		}

		// Set directly, not through ChangeMotion, so a repeated touch restarts the move even in
		// the same motion.
		motionType = type;
		motionTimer = time;
		// 200 units over 1 s gives 200 units per second.
		velocity = move / time;
		UpdateSprite();
	}

	/// <summary>
	/// ホーム（ケージ）に出しているネコにする
	/// </summary>
	public void ChangeCatCage()
	{
		SaveData.UserData data = SaveData.instance.data;
		// With no owned match, only the saved number is shown; scale and use flag stay as they
		// are.
		Tbl_User_Item item = SaveData.instance.tbl_user_catList.Find(i => i.id == data.homeCatIdentityNo);
		if (item != null) {
			ChangeCatCage(item);
		} else {
			ChangeAtlas(data.homeCatNo, data.homeCatIdentityNo);
		}
	}

	/// <summary>
	/// 持っているネコ 1 匹にする
	/// </summary>
	public void ChangeCatCage(Tbl_User_Item item)
	{
		// A scale of 0 means unset and keeps the current scale.
		if (item.scale > 0) {
			scale = item.scale / 100f;
		}
		useFlag = (int)item.use_flag;
		ChangeAtlas(item.item_id, item.id);
	}

	/// <summary>
	/// ネコの絵を catNo のものにする
	/// </summary>
	public void ChangeAtlas(int catNo, int identityNo)
	{
		this.catNo = catNo;
		this.identityNo = identityNo;
		// The atlas changes only when the list exists, but the sprite name updates either way.
		if (MainManager.instance != null && MainManager.instance.catAtlasList != null) {
			catSprite.atlas = MainManager.instance.catAtlasList.GetAtlas(catNo);
		}
		UpdateSprite();
	}

	/// <summary>
	/// 大きさ（百分率、-1 は変えない）と状態（-1 はなし）
	/// </summary>
	public void ChangeInfo(int scalePercent, int useFlag)
	{
		if (scalePercent >= 0) {
			scale = scalePercent / 100f;
		}
		this.useFlag = useFlag;
	}

	public void SetDefaultScale()
	{
		// Changes to scale take effect only when this runs; ChangeAtlas doesn't call it.
		transform.localScale = new Vector3(scale * direction, scale, 1f);
	}

	/// <summary>
	/// 向き（1 / -1）
	/// </summary>
	public void SetDirection(int direction)
	{
		this.direction = direction < 0 ? -1 : 1;
		SetDefaultScale();
	}

	/// <summary>
	/// ネコの画像名（kind 0 = 体、1 = アイコン）
	/// </summary>
	public static string GetImageName(int catNo, int kind)
	{
		// The number is padded to three digits: (12, 0) gives "cat012_0".
		return "cat" + catNo.ToString("000") + "_" + kind;
	}

	void UpdateSprite()
	{
		if (catSprite != null) {
			// Cat 12 in Wait uses "cat012_0_wait".
			catSprite.spriteName = GetImageName(catNo, 0) + "_" + motionType.ToString().ToLower();
		}
	}
}
