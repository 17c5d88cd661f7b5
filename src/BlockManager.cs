/*
 * Update ticks the effects and reads touches; while any block is moving or shrinking it does
 * nothing more. Once the board is still, it first finishes a pending swap. Otherwise it drops and
 * refills columns, otherwise it clears lines, and only when neither changed anything and a check
 * is pending does it settle the move. checkFlag is the shared "look again" signal: SwapEnd, Fill
 * and ReleaseStart set it, and only the settle path clears it. Blocks report back through
 * SwapEntry, ReleaseStart and ReleaseEnd. Touches do nothing until CreateBlocks has filled blocks.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 盤面。隣り合うブロックの入れ替え、縦横 3 つ以上並んだ同じ色の消去、落下と補充を行い、
/// 手が終わって盤面が止まったらステージ（GameManager）に RestTouchDecrement / CheckClear / CheckGameOver を送る
/// </summary>
public class BlockManager : MonoBehaviour
{
	/// <summary>
	/// ブロックの種類ごとの性質（blockAttributeList[Block.type]）
	/// </summary>
	[System.Serializable]
	public class BlockAttribute
	{
		public bool autoRelease;
		public bool releasePossible = true;
		public bool sameCheckFlag = true;
		public bool swapPossible = true;
		// 特殊ブロックの印（hideSprite に出す）。空なら通常ブロック
		public string spriteName;

		public BlockAttribute(string spriteName)
		{
			this.spriteName = spriteName;
		}
	}

	// 特殊ブロック：消えると周り 3x3 も消す / 同じ色をすべて消す
	public const int BombType = 1;
	/// <summary>
	/// SetSpecialBlock picks one of these two types at random.
	/// </summary>
	public const int RainbowType = 2;

	public Camera eyeCamera;
	public GameObject blockScale;
	public Block blockBase;
	// [y, x]、y = 0 が下の段
	public Block[,] blocks;
	public int blockTotalX = 7;
	public int blockTotalY = 7;
	public float blockSize = 80f;
	public int blockColorTotal;
	public List<string> spriteNames = new List<string> { "block_0", "block_1", "block_2", "block_3", "block_4", "block_5" };
	/// <summary>
	/// CreateBlocks pads this to one counter per sprite name; it is indexed by blockColor.
	/// </summary>
	public List<int> colorReleaseCounts = new List<int>();
	/// <summary>
	/// Indexed by Block.type: 0 is plain, 1 is bomb (BombType) and 2 is rainbow (RainbowType).
	/// </summary>
	public List<BlockAttribute> blockAttributeList = new List<BlockAttribute> { new BlockAttribute(""), new BlockAttribute("bomb"), new BlockAttribute("rainbow") };
	public List<Material> particleMaterials = new List<Material>();
	public Material slowBlockExplosionMaterial;

	// 最後に動かしたブロック。盤面が止まった時にどちらかがあれば 1 手と数える
	public Block catchBlockPrev;
	public Block swapBlockPrev;

	/// <summary>
	/// Blocks touches; BlockSwap clears it.
	/// </summary>
	public bool stopFlag;
	public bool swapEndFlag;
	public bool stalemateFlag;
	public bool resultFlag;

	// この盤面に出ない目標の数（0 のまま）
	public int clearBlockATotal;
	public int clearBlockBTotal;
	public int clearBlockCTotal;
	public int plateTotal;
	public int enemyTotal;
	public int flowerCurrent;
	public int flowerNeed;
	public int ribbonTotal;
	public int loopPlateTotal;
	public bool loopPlateExist;
	public int cloverCurrent;
	public int cloverNeed;

	// 1 個消すごとのスコア
	public int releaseScore = 100;
	public float swapTime = 0.2f;
	public float fallTime = 0.1f;
	public float releaseTime = 0.25f;
	public float hintTime = 5f;
	// タッチ位置とブロックの画面上の距離の上限
	public float touchRadius = 50f;
	public GameObject moves5LeftObject;
	public float moves5LeftTime = 2f;

	Block pressBlock;
	Block swapA;
	Block swapB;
	bool swapCheck;
	bool swapReturn;
	bool swapReturning;
	/// <summary>
	/// Set when something changed and the board must be checked again once it stops.
	/// </summary>
	bool checkFlag;
	List<Block> hintBlocks = new List<Block>();
	float hintTimer;
	float moves5LeftTimer;

	void Update()
	{
		UpdateEffect();

		if (blocks == null) {
			return;
		}

		UpdateTouch();

		if (Moving()) {
			return;
		}

		if (swapA != null) {
			SwapEnd();
		} else if (!Fill() && !ReleaseLines() && checkFlag) {
			checkFlag = false;
			Settle();
		}
	}

	#region host / touch
	/// <summary>
	/// (x, y) のブロックを押す
	/// </summary>
	public void Press(int x, int y)
	{
		// A press while the board is busy stores null, so the matching Release does nothing.
		pressBlock = CanTouch() ? GetBlock(x, y) : null;
	}

	/// <summary>
	/// (x, y) で離す。押したブロックと縦か横に並んでいれば、その向きの隣と入れ替える
	/// </summary>
	public bool Release(int x, int y)
	{
		Block block = pressBlock;
		pressBlock = null;
		if (block == null) {
			return false;
		}

		int dx = x - block.x;
		int dy = y - block.y;
		// Rejects the same cell and any diagonal. From (2, 2), releasing at (2, 5) swaps with (2,
		// 3), one step toward the release; releasing at (3, 5) is rejected.
		if ((dx == 0) == (dy == 0)) {
			return false;
		}
		return Swap(block.x, block.y, block.x + System.Math.Sign(dx), block.y + System.Math.Sign(dy));
	}

	/// <summary>
	/// プレイヤーの 1 手：隣り合う 2 つを入れ替える。何も消えなければ元に戻る
	/// </summary>
	public bool Swap(int x1, int y1, int x2, int y2)
	{
		// The Manhattan distance must be exactly 1, meaning a direct neighbour.
		if (!CanTouch() || Mathf.Abs(x1 - x2) + Mathf.Abs(y1 - y2) != 1) {
			return false;
		}

		Block a = GetBlock(x1, y1);
		Block b = GetBlock(x2, y2);
		if (!CanSwap(a) || !CanSwap(b)) {
			return false;
		}

		BlockSwap(a, b);
		// Recorded so that Settle counts the move; SwapEnd clears these if the swap is played
		// back.
		catchBlockPrev = a;
		swapBlockPrev = b;
		InitHint();
		// Each call runs SwapEntry, and the second overwrites the first with the same pair and
		// flags.
		a.SwapStart(b, true, iTween.EaseType.easeInOutQuad, true, false, Vector3.zero);
		b.SwapStart(a, true, iTween.EaseType.easeInOutQuad, true, false, Vector3.zero);
		return true;
	}

	/// <summary>
	/// 画面の位置にいちばん近いブロック（touchRadius より遠ければ null）
	/// </summary>
	public Block GetTouchBlock(Vector3 pos)
	{
		Block touchBlock = null;
		// Starting at the radius means nothing farther away is ever picked; with <=, a later block
		// wins a tie.
		float minDistance = touchRadius;
		for (int y = 0; y < blockTotalY; y++) {
			for (int x = 0; x < blockTotalX; x++) {
				if (blocks[y, x] == null) {
					continue;
				}
				float distance = Vector2.Distance(eyeCamera.WorldToScreenPoint(blocks[y, x].transform.position), pos);
				if (distance <= minDistance) {
					minDistance = distance;
					touchBlock = blocks[y, x];
				}
			}
		}
		return touchBlock;
	}

	public Block GetBlock(int x, int y)
	{
		if (blocks == null || x < 0 || y < 0 || x >= blockTotalX || y >= blockTotalY) {
			return null;
		}
		return blocks[y, x];
	}

	/// <summary>
	/// マスの位置（blockScale の中）
	/// </summary>
	public Vector3 GetPosition(int x, int y)
	{
		// Centred on the grid: with 7 columns of 80, x = 0 lands at -240 and x = 6 at +240.
		return new Vector3((x - (blockTotalX - 1) * 0.5f) * blockSize, (y - (blockTotalY - 1) * 0.5f) * blockSize, 0);
	}

	void UpdateTouch()
	{
		if (eyeCamera == null) {
			return;
		}

		if (Input.GetMouseButtonDown(0)) {
			Block block = GetTouchBlock(Input.mousePosition);
			if (block != null) {
				Press(block.x, block.y);
			}
		}

		if (Input.GetMouseButtonUp(0)) {
			Block block = GetTouchBlock(Input.mousePosition);
			if (block != null) {
				Release(block.x, block.y);
			} else {
				// Letting go off the board cancels the press.
				pressBlock = null;
			}
		}
	}

	bool CanTouch()
	{
		return !swapEndFlag && !stopFlag && !resultFlag && CheckFree(false);
	}

	bool CanSwap(Block block)
	{
		return block != null && !block.releaseFlag && block.swapPossibleCustom && blockAttributeList[block.type].swapPossible;
	}
	#endregion

	#region board
	/// <summary>
	/// ステージの色数で盤面を配り直す（最初とシャッフル）。並びはできず、動かせる手が必ずある
	/// </summary>
	public void CreateBlocks()
	{
		int stageNo = WorldManager.GetStageNumber();
		// The stage's colour count is clamped to 3 through the number of sprites, so "8" gives 6
		// and "2" gives 3. int.Parse throws on text that is not a number.
		blockColorTotal = Mathf.Clamp(int.Parse(WorldManager.GetStageData(stageNo - 1, StageData.DataOffset.ColorTotal)), 3, spriteNames.Count);

		while (colorReleaseCounts.Count < spriteNames.Count) {
			colorReleaseCounts.Add(0);
		}

		if (blocks == null) {
			blocks = new Block[blockTotalY, blockTotalX];
		}

		// 配り直し（シャッフル）では特殊ブロックをそのまま残し、通常の色ブロックだけを配る
		bool redeal = blocks[0, 0] != null;
		for (int y = 0; y < blockTotalY; y++) {
			for (int x = 0; x < blockTotalX; x++) {
				if (blocks[y, x] == null) {
					blocks[y, x] = NewBlock(x, y);
				}
				blocks[y, x].ResetState();
			}
		}

		// The whole deal is retried until at least one move exists and no kept special block sits
		// in a line. The inner check already stops any line made only of plain blocks.
		do {
			for (int y = 0; y < blockTotalY; y++) {
				for (int x = 0; x < blockTotalX; x++) {
					Block block = blocks[y, x];
					if (redeal && block.type != 0) {
						continue;
					}
					block.type = 0;
					// 左 2 つか下 2 つと同じ色にならないように選ぶ
					do {
						block.blockColor = Random.Range(0, blockColorTotal);
					} while ((ColorAt(x - 1, y) == block.blockColor && ColorAt(x - 2, y) == block.blockColor) || (ColorAt(x, y - 1) == block.blockColor && ColorAt(x, y - 2) == block.blockColor));
				}
			}
		} while (!FindMove(null) || FindBlocks(b => b.type != 0).Exists(b => HasLine(b.x, b.y)));

		for (int y = 0; y < blockTotalY; y++) {
			for (int x = 0; x < blockTotalX; x++) {
				blocks[y, x].SetSprite();
				// Positions snap into place with no animation.
				blocks[y, x].transform.localPosition = GetPosition(x, y);
			}
		}

		// Clears any pending swap so Update won't run SwapEnd on a pair from the old board.
		swapA = null;
		swapB = null;
		pressBlock = null;
		checkFlag = false;
		stalemateFlag = false;
		UpdateHint();
	}

	Block NewBlock(int x, int y)
	{
		Block block = Instantiate(blockBase);
		block.name = "Block";
		block.transform.parent = blockScale.transform;
		block.blockManager = this;
		block.x = x;
		block.y = y;
		block.gameObject.SetActive(true);
		return block;
	}

	/// <summary>
	/// 2 つのブロックのマスを入れ替える（動きは各ブロックの SwapStart）
	/// </summary>
	public void BlockSwap(Block a, Block b)
	{
		// The grid is written before the coordinates are swapped, because both writes index with
		// the old coordinates.
		blocks[a.y, a.x] = b;
		blocks[b.y, b.x] = a;
		int x = a.x;
		int y = a.y;
		a.x = b.x;
		a.y = b.y;
		b.x = x;
		b.y = y;

		// 入れ替えアイテムで止めていた盤面はここで動き出す
		stopFlag = false;
	}

	/// <summary>
	/// Block.SwapStart から：入れ替えの 2 つを覚えておき、着いたら SwapEnd で調べる
	/// </summary>
	public void SwapEntry(Block a, Block b, bool check, bool returnSwap, bool returning)
	{
		swapA = a;
		swapB = b;
		swapCheck = check;
		swapReturn = returnSwap;
		swapReturning = returning;
	}

	void SwapEnd()
	{
		Block a = swapA;
		Block b = swapB;
		swapA = null;
		swapB = null;

		if (swapReturning) {
			// 戻しただけの手は数えない
			catchBlockPrev = null;
			swapBlockPrev = null;
		}

		// Played-back swaps pass check = false and stop here.
		if (!swapCheck) {
			return;
		}

		// When neither block made a line, the pair is swapped back with returning = true, so the
		// move is not counted.
		if (swapReturn && !HasLine(a.x, a.y) && !HasLine(b.x, b.y)) {
			BlockSwap(a, b);
			a.SwapStart(b, false, iTween.EaseType.easeInOutQuad, false, true, Vector3.zero);
			b.SwapStart(a, false, iTween.EaseType.easeInOutQuad, false, true, Vector3.zero);
			return;
		}

		checkFlag = true;
	}

	/// <summary>
	/// 空いたマスへ上のブロックを落とし、足りない分を上から補充する
	/// </summary>
	bool Fill()
	{
		bool filled = false;
		for (int x = 0; x < blockTotalX; x++) {
			// n is the next free row counted from the bottom; each block found drops to it.
			int n = 0;
			for (int y = 0; y < blockTotalY; y++) {
				Block block = blocks[y, x];
				if (block == null) {
					continue;
				}
				if (y != n) {
					blocks[n, x] = block;
					blocks[y, x] = null;
					block.y = n;
					// Fall time grows with distance: a drop of 3 rows takes 0.3 s when fallTime is
					// 0.1.
					block.MoveStart(block.transform.localPosition, fallTime * (y - n), false);
					filled = true;
				}
				n++;
			}

			for (int y = n; y < blockTotalY; y++) {
				Block block = NewBlock(x, y);
				block.type = 0;
				block.blockColor = Random.Range(0, blockColorTotal);
				block.SetSprite();
				// New blocks start stacked above the board. With 7 rows and n = 5, the block for
				// row 5 starts at row 7 and the one for row 6 at row 8; both fall 2 rows in 0.2 s.
				block.MoveStart(GetPosition(x, y + blockTotalY - n), fallTime * (blockTotalY - n), false);
				blocks[y, x] = block;
				filled = true;
			}
		}

		if (filled) {
			checkFlag = true;
		}
		return filled;
	}

	/// <summary>
	/// 3 つ以上並んだ同じ色を消す
	/// </summary>
	bool ReleaseLines()
	{
		List<Block> list = new List<Block>();
		for (int y = 0; y < blockTotalY; y++) {
			for (int x = 0; x < blockTotalX; x++) {
				// All lines are collected before any release starts, because a releasing block
				// reads as -1 in ColorAt and would break lines found later in the scan.
				if (HasLine(x, y)) {
					list.Add(blocks[y, x]);
				}
			}
		}

		if (list.Count == 0) {
			return false;
		}

		for (int i = 0; i < list.Count; i++) {
			list[i].ReleaseTweenStart();
		}
		return true;
	}

	/// <summary>
	/// Block.ReleaseTweenStart から：色の数とスコアを数え、特殊ブロックは周りも消す
	/// </summary>
	public void ReleaseStart(Block block)
	{
		// Every released block counts, including those hit by bombs and rainbows.
		colorReleaseCounts[block.blockColor]++;
		if (GameManager.instance) {
			GameManager.instance.score.currentValue += releaseScore;
		}
		checkFlag = true;
		InitHint();

		if (block.type != BombType && block.type != RainbowType) {
			return;
		}
		for (int y = 0; y < blockTotalY; y++) {
			for (int x = 0; x < blockTotalX; x++) {
				Block target = blocks[y, x];
				if (target == null || target.releaseFlag || !blockAttributeList[target.type].releasePossible || target.releasePossibleStop) {
					continue;
				}
				// A bomb takes the 3x3 square around itself; a rainbow takes every block of its
				// colour. A special block hit here runs ReleaseStart in turn, and releaseFlag, set
				// before the call, keeps a block from being taken twice.
				if ((block.type == BombType && Mathf.Abs(x - block.x) <= 1 && Mathf.Abs(y - block.y) <= 1) || (block.type == RainbowType && target.blockColor == block.blockColor)) {
					target.ReleaseTweenStart();
				}
			}
		}
	}

	/// <summary>
	/// Block から：消去演出が終わったブロックを盤面から外す
	/// </summary>
	public void ReleaseEnd(Block block)
	{
		// The slot is cleared only if it still holds this block.
		if (blocks[block.y, block.x] == block) {
			blocks[block.y, block.x] = null;
		}
		Destroy(block.gameObject);
	}

	/// <summary>
	/// 盤面が止まった：手数を減らし、クリアとゲームオーバーを調べ、手がなければ詰み
	/// </summary>
	void Settle()
	{
		UpdateHint();
		// A stalemate is no move found while no result is showing.
		stalemateFlag = !resultFlag && hintBlocks.Count == 0;

		if (!GameManager.instance) {
			return;
		}
		GameObject target = GameManager.instance.gameObject;

		// 消えたブロック（ハンマー）も数えるので参照そのもので調べる
		if (!ReferenceEquals(catchBlockPrev, null) || !ReferenceEquals(swapBlockPrev, null)) {
			catchBlockPrev = null;
			swapBlockPrev = null;
			target.SendMessage("RestTouchDecrement", SendMessageOptions.DontRequireReceiver);
		}

		// resultFlag is read right after this message, so only a result started during CheckClear
		// ends the settle here.
		target.SendMessage("CheckClear", SendMessageOptions.DontRequireReceiver);
		if (resultFlag) {
			// クリアした
			stalemateFlag = false;
			return;
		}

		// 詰みのときは CheckGameOver がコンティニューを出さず、Stalemate がゲームオーバーにする
		target.SendMessage("CheckGameOver", SendMessageOptions.DontRequireReceiver);
		if (stalemateFlag) {
			target.SendMessage("Stalemate", SendMessageOptions.DontRequireReceiver);
		}
	}

	bool Moving()
	{
		for (int y = 0; y < blockTotalY; y++) {
			for (int x = 0; x < blockTotalX; x++) {
				Block block = blocks[y, x];
				if (block != null && (block.moveFlag || block.releaseFlag)) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 盤面が止まっているか（移動・消去・補充・判定待ちがない）
	/// </summary>
	public bool CheckFree(bool wait)
	{
		// An empty cell also means the board is not free, because a refill is still due.
		if (blocks == null || swapA != null || checkFlag || Moving()) {
			return false;
		}
		for (int y = 0; y < blockTotalY; y++) {
			for (int x = 0; x < blockTotalX; x++) {
				if (blocks[y, x] == null) {
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// 並びに数える色（数えないブロックは -1）
	/// </summary>
	int ColorAt(int x, int y)
	{
		Block block = GetBlock(x, y);
		// Missing, shrinking or excluded blocks return -1, so they never extend a line.
		if (block == null || block.releaseFlag || block.sameCheckFlagStop || !blockAttributeList[block.type].sameCheckFlag) {
			return -1;
		}
		return block.blockColor;
	}

	/// <summary>
	/// (x, y) が縦か横に 3 つ以上の同じ色の並びに入っているか
	/// </summary>
	bool HasLine(int x, int y)
	{
		int color = ColorAt(x, y);
		if (color < 0) {
			return false;
		}

		// With colours R R R G at x = 0 to 3, checking x = 2 counts h = 3, which is a line.
		int h = 1;
		for (int i = x - 1; ColorAt(i, y) == color; i--) h++;
		for (int i = x + 1; ColorAt(i, y) == color; i++) h++;
		int v = 1;
		for (int i = y - 1; ColorAt(x, i) == color; i--) v++;
		for (int i = y + 1; ColorAt(x, i) == color; i++) v++;
		return h >= 3 || v >= 3;
	}

	/// <summary>
	/// 並びができる入れ替えを探す（見つかれば result にその 2 つ）
	/// </summary>
	bool FindMove(List<Block> result)
	{
		for (int y = 0; y < blockTotalY; y++) {
			for (int x = 0; x < blockTotalX; x++) {
				Block a = blocks[y, x];
				if (!CanSwap(a)) {
					continue;
				}
				// d = 0 tries the right neighbour and d = 1 the one above, so each adjacent pair
				// is tried once. Off-board neighbours are null and skipped.
				for (int d = 0; d < 2; d++) {
					int x2 = x + 1 - d;
					int y2 = y + d;
					Block b = GetBlock(x2, y2);
					if (!CanSwap(b)) {
						continue;
					}

					// The swap is tried in the grid only and then undone. The blocks' own x and y
					// never change, and HasLine reads only grid indices.
					blocks[y, x] = b;
					blocks[y2, x2] = a;
					bool line = HasLine(x, y) || HasLine(x2, y2);
					blocks[y, x] = a;
					blocks[y2, x2] = b;

					if (line) {
						if (result != null) {
							result.Add(a);
							result.Add(b);
						}
						return true;
					}
				}
			}
		}
		return false;
	}
	#endregion

	#region stage
	/// <summary>
	/// リザルトの開始（true）と終了（false）。リザルト中は動かせない
	/// </summary>
	public void ResultAction(bool flag)
	{
		resultFlag = flag;
		pressBlock = null;
		InitHint();
	}

	/// <summary>
	/// ランダムな通常ブロック 1 つを特殊ブロックにする
	/// </summary>
	public bool SetSpecialBlock()
	{
		List<Block> list = GetColorBlock();
		list.RemoveAll(b => b.releaseFlag || b.moveFlag);
		if (list.Count == 0) {
			return false;
		}

		// The integer Random.Range excludes its upper bound, so this gives 1 or 2.
		list[Random.Range(0, list.Count)].TypeChangeTweenStart(Random.Range(BombType, RainbowType + 1));
		return true;
	}

	/// <summary>
	/// 通常の色ブロック
	/// </summary>
	public List<Block> GetColorBlock()
	{
		return FindBlocks(b => b.type == 0);
	}

	/// <summary>
	/// まだ消えていない特殊ブロック
	/// </summary>
	public List<Block> GetNotExplosionSpecialBlock()
	{
		return FindBlocks(b => (b.type == BombType || b.type == RainbowType) && !b.releaseFlag);
	}

	/// <summary>
	/// ハナのブロック（この盤面はハナを置かないので空）
	/// </summary>
	public List<Block> GetFlowerBlock()
	{
		return new List<Block>();
	}

	List<Block> FindBlocks(System.Predicate<Block> match)
	{
		List<Block> list = new List<Block>();
		if (blocks == null) {
			return list;
		}
		for (int y = 0; y < blockTotalY; y++) {
			for (int x = 0; x < blockTotalX; x++) {
				if (blocks[y, x] != null && match(blocks[y, x])) {
					list.Add(blocks[y, x]);
				}
			}
		}
		return list;
	}

	/// <summary>
	/// 残り 5 手の演出
	/// </summary>
	public void SetMoves5Left()
	{
		if (moves5LeftObject != null) {
			moves5LeftObject.SetActive(true);
			moves5LeftTimer = moves5LeftTime;
		}
	}

	/// <summary>
	/// ヒントを消して待ち時間を戻す
	/// </summary>
	public void InitHint()
	{
		for (int i = 0; i < hintBlocks.Count; i++) {
			if (hintBlocks[i] != null) {
				hintBlocks[i].sprite.alpha = 1f;
			}
		}
		hintBlocks.Clear();
		hintTimer = 0;
	}

	/// <summary>
	/// 今の盤面で動かせる手を探し直す（hintTime 動かさないと点滅）
	/// </summary>
	public void UpdateHint()
	{
		InitHint();
		if (blocks != null) {
			// Fills the hint with the first working pair found; if no move exists, it stays empty.
			FindMove(hintBlocks);
		}
	}

	void UpdateEffect()
	{
		if (moves5LeftTimer > 0) {
			moves5LeftTimer -= Time.deltaTime;
			if (moves5LeftTimer <= 0) {
				moves5LeftObject.SetActive(false);
			}
		}

		// The hint timer runs only while the board can be touched; InitHint resets it.
		if (hintBlocks.Count > 0 && CanTouch()) {
			hintTimer += Time.deltaTime;
			if (hintTimer > hintTime) {
				// After hintTime, alpha follows a cosine with a one-second period: 1 at the start,
				// 0 half a second later, back to 1 at one second.
				float alpha = 0.5f + 0.5f * Mathf.Cos((hintTimer - hintTime) * Mathf.PI * 2f);
				for (int i = 0; i < hintBlocks.Count; i++) {
					if (hintBlocks[i] != null) {
						hintBlocks[i].sprite.alpha = alpha;
					}
				}
			}
		}
	}
	#endregion
}
