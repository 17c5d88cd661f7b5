/*
 * Each block runs its own motion in Update. It moves from a start point to the position of the
 * cell it currently holds, eased when asked. When released, it shrinks over the manager's
 * releaseTime and then hands itself to BlockManager.ReleaseEnd. BlockManager owns x and y, so
 * whenever it reassigns them the block's target follows.
 */
using UnityEngine;

/// <summary>
/// 盤面のブロック 1 個。入れ替え・落下の移動と消去の演出を自分で進め、終わりを BlockManager に知らせる
/// </summary>
public class Block : MonoBehaviour
{
	// iTween で動かす子（本体の位置は盤面のマス）
	public GameObject moveObject;
	public UISprite sprite;
	public UISprite hideSprite;
	public UISprite background;
	public ParticleSystem bonusParticle;

	public int type;
	public int blockColor;
	// 盤面のマス blocks[y, x]
	public int x;
	public int y;

	public bool releaseFlag;
	public bool releasePossibleStop;
	public bool sameCheckFlagStop;
	public bool swapPossibleCustom = true;

	public BlockManager blockManager;

	// マスへ移動中（入れ替え・落下）
	public bool moveFlag;
	Vector3 moveFrom;
	float moveTime;
	float moveTimer;
	bool moveEase;

	float releaseTimer;

	void Update()
	{
		if (moveFlag) {
			moveTimer += Time.deltaTime;
			// A moveTime of 0 jumps straight to the cell. Easing applies smoothstep, so t = 0.25
			// becomes 0.15625.
			float t = moveTime > 0 ? Mathf.Clamp01(moveTimer / moveTime) : 1f;
			if (moveEase) {
				t = t * t * (3f - 2f * t);
			}
			// The target is recomputed every frame from x and y, so changing the cell redirects a
			// block that is already moving.
			transform.localPosition = Vector3.Lerp(moveFrom, blockManager.GetPosition(x, y), t);
			if (moveTimer >= moveTime) {
				moveFlag = false;
			}
		}

		if (releaseFlag) {
			releaseTimer -= Time.deltaTime;
			// The block shrinks in step with the timer: at half of releaseTime it is half the
			// template's scale.
			moveObject.transform.localScale = blockManager.blockBase.moveObject.transform.localScale * Mathf.Clamp01(releaseTimer / blockManager.releaseTime);
			if (releaseTimer <= 0) {
				blockManager.ReleaseEnd(this);
			}
		}
	}

	/// <summary>
	/// from から今のマスの位置へ time 秒で移動する
	/// </summary>
	public void MoveStart(Vector3 from, float time, bool ease)
	{
		moveFrom = from;
		transform.localPosition = from;
		moveTime = time;
		moveTimer = 0;
		moveEase = ease;
		moveFlag = true;
	}

	/// <summary>
	/// 入れ替え（BlockSwap でマスを入れ替えた後に呼ぶ）。target と入れ替わった自分のマスへ移動する。
	/// check: 着いたら並びを調べる、returnSwap: 何も消えなければ元に戻す、returning: 戻しの移動（手数に数えない）
	/// </summary>
	public void SwapStart(Block target, bool check, iTween.EaseType easeType, bool returnSwap, bool returning, Vector3 offset)
	{
		// BlockSwap has already given this block its new cell, so the move heads there. Any ease
		// other than linear maps to smoothstep.
		MoveStart(transform.localPosition + offset, blockManager.swapTime, easeType != iTween.EaseType.linear);
		blockManager.SwapEntry(this, target, check, returnSwap, returning);
	}

	/// <summary>
	/// 消去演出の開始（縮んで消え、BlockManager が補充する）
	/// </summary>
	public void ReleaseTweenStart()
	{
		// This guard makes a block hit by two blasts release, and score, only once.
		if (releaseFlag) {
			return;
		}

		releaseFlag = true;
		releaseTimer = blockManager.releaseTime;
		blockManager.ReleaseStart(this);
	}

	/// <summary>
	/// 別の種類のブロックに変える（大きくなってから戻る）
	/// </summary>
	public void TypeChangeTweenStart(int newType)
	{
		type = newType;
		SetSprite();

		Vector3 scale = blockManager.blockBase.moveObject.transform.localScale;
		// The block pops to 1.4 times its size, then iTween shrinks it back over 0.3 s.
		moveObject.transform.localScale = scale * 1.4f;
		iTween.ScaleTo(moveObject, iTween.Hash("scale", scale, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack));
	}

	/// <summary>
	/// 入れ替えアイテムの選択を外したブロックの表示順を戻す（iTween の oncomplete）
	/// </summary>
	void ExchangeScaleEnd()
	{
		sprite.depth = blockManager.blockBase.sprite.depth;
		hideSprite.depth = blockManager.blockBase.hideSprite.depth;
	}

	/// <summary>
	/// 色と種類に合わせた表示（特殊ブロックは hideSprite に印を出す）
	/// </summary>
	public void SetSprite()
	{
		sprite.spriteName = blockManager.spriteNames[blockColor];
		string mark = blockManager.blockAttributeList[type].spriteName;
		hideSprite.spriteName = mark;
		// Plain blocks have an empty mark, so their mark sprite is hidden.
		hideSprite.gameObject.SetActive(!string.IsNullOrEmpty(mark));
	}

	/// <summary>
	/// 配り直しの前に動きを止める
	/// </summary>
	public void ResetState()
	{
		// Full scale is restored only if a shrink was under way.
		if (releaseFlag) {
			moveObject.transform.localScale = blockManager.blockBase.moveObject.transform.localScale;
		}
		releaseFlag = false;
		moveFlag = false;
	}
}
