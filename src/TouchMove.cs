/*
 * Pans and pinch-zooms an orthographic camera over a background sprite from touch input, then
 * keeps zoom and position inside the background. Start derives the zoom ceiling from the
 * background scale against a fixed display size and picks the opening zoom from saved stage stars.
 * Each Update either skips input while any MessageWindow is active, or runs UpdateCatch, and
 * always finishes with CheckDisplay's clamp. The component registers itself in
 * CircleRotation.InvalidObjectList for its lifetime.
 */
using UnityEngine;

public class TouchMove : MonoBehaviour
{
	private const float FirstSize = 1.0f;
	private const float InitSize = 1.3f;
	private const float MinSize = 1.0f; // ---- 最小の拡大率
	private const float MinSizeMinus = -0.35f; //-0.35
	private const float Ineritia = 0.2f;
	private const float DisplaySizeX = 480; // --- 実寸サイズX
	private const float DisplaySizeY = 800; // --- 実寸サイズY
	private bool pinchFlag = false;
	private Vector3 catchPos = Vector3.zero;
	private Vector3 touchPos = Vector3.zero;
    private float distance = 0;
	private Vector3 pos = Vector3.zero;
	/// <summary>
	/// Kept across frames so pinch state and drag anchors survive between Update calls.
	/// </summary>
	private Touch touch;
	private Touch touch2;
	private Vector3 defaultScale;
	
	// ---- カメラ
	public Camera camera = null;
	public GameObject background = null;
	private int pinchStopFrame = 0;
	/// <summary>
	/// Zero until Start computes it; it caps orthographicSize during pinch zoom.
	/// </summary>
	private float MaxSize = 0;
	/// <summary>
	/// Found with Resources.FindObjectsOfTypeAll, so windows that are inactive at Start are
	/// included and can be checked later.
	/// </summary>
	private MessageWindow[] messageWindowList = null;
	/// <summary>
	/// Set while a window blocks input, so the next touch re-anchors instead of jumping the camera.
	/// </summary>
	private bool prevMessageFlag = false;
	
	void Awake()
	{
		CircleRotation.InvalidObjectList.Add(this);
	}
	void OnDestroy()
	{
		CircleRotation.InvalidObjectList.Remove(this);
	}

	void Start()
	{
		defaultScale = background.transform.localScale;
		float calXsize = DisplaySizeX / defaultScale.x; // ---- 480 / 1536 = 0.3125
		float calYsize = DisplaySizeY / defaultScale.y; // ---- 800 / 2048 = 0.4069
		// Using the larger ratio makes MaxSize the smaller of scale/display per axis. With
		// 1536x2048, 800/2048=0.390625 beats 0.3125, so MaxSize=2.56, the size at which the view
		// height equals the background height.
		if ( calXsize > calYsize )
		{
			// ---- X 方向に合わせて・・・精度が悪いので対策
			if ( calXsize != 0 )
			{
				MaxSize = 1.0f / (calXsize);
			}
		}
		else
		{
			// ---- Y 方向に合わせて
			if ( calYsize != 0 )
			{
				MaxSize = 1.0f / (calYsize);
			}
		}
		
		// ---- 選択肢がでていないか、先に探し
		messageWindowList = Resources.FindObjectsOfTypeAll (typeof(MessageWindow)) as MessageWindow[];

		if ( SaveData.instance != null && SaveData.instance.data != null && SaveData.instance.data.stageStars.Count > 0 )
		{
			// ---- ２回目以降起動時は最初から見やすい倍率で
			camera.orthographicSize = InitSize;
		}
		else
		{
			// ---- 最初の倍率
			camera.orthographicSize = FirstSize;
		}
	}
	
	void Update()
	{
		if (messageWindowList != null)
		{
			// ---- 選択肢がでていると処理が動作しなくなるので表示中はチェックしない。
			for (int i = 0, max = messageWindowList.Length; i < max; i++ )
			{
				if (messageWindowList[i] == null )
				{
					continue;
				}
				if (messageWindowList[i].GetWindowActiveInHierarchy() == true)
				{
					// Checks stay on while the window shows, so the view is still clamped.
					prevMessageFlag = true;
					CheckDisplay();
					return;
				}
			}
		}

		// ---- タッチしてる判定処理
		UpdateCatch ();

		// ---- 画面の制限チェック
		CheckDisplay ();
	}
	
	// ---- タッチしてる
	void UpdateCatch()
	{
		// ---- ゲームパラメータ初期化
		touchPos = Vector3.zero;
		bool isTouch = false;
		float pinchHosei = 0;
		
		// ---- タッチがあるか
		if ( Input.touchCount > 0 )
		{
			// ---- タッチ情報
			touch = Input.GetTouch(0);
			touchPos = touch.position;
			isTouch = true;
			
			// ---- タッチしたら
			if ( touch.phase == TouchPhase.Began  )
			{
				// ---- タッチした瞬間を記録しておく
				catchPos = Vector3.zero;
				catchPos = touch.position;
			}
			
			if (prevMessageFlag == true )
			{
				prevMessageFlag = false;
				// Two frames with no zoom after a window closes, while distance takes a fresh
				// baseline.
				pinchStopFrame = 2;
				catchPos = Vector3.zero;
				catchPos = touch.position;
			}
			
			// ---- タッチしていて
			if ( Input.touchCount > 1 )
			{
				// ---- ２つめのタッチ情報？
				touch2 = Input.GetTouch(1);
				
				// ---- 移動した量を計算
				float sa = Vector2.Distance(touchPos, touch2.position);

				// ---- タッチ移動中はすぐにピンチ追従しない仕様
				if (touch.phase == TouchPhase.Ended 
				|| touch.phase == TouchPhase.Canceled 
				|| touch2.phase == TouchPhase.Ended 
				|| touch2.phase == TouchPhase.Canceled
				|| touch.phase == TouchPhase.Began
				|| touch2.phase == TouchPhase.Began)
				{
					// ---- ２本指の慣性
					pinchStopFrame = 2;
				}
				
				// ---- ピンチ開始直後
				if (pinchStopFrame > 0)
				{
					pinchStopFrame--;
					pinchFlag = false;
				}

				if (pinchFlag == false)
				{
					// ---- ピンチ開始直後
					pinchHosei = 0;
				}
				else
				{
					// Fingers spreading apart make this negative, which shrinks orthographicSize
					// and zooms in.
					pinchHosei = distance - sa;
				}
				
				// ---- 差分を保存
				distance = sa;
				
				// ---- ピンチしたフラグ
				pinchFlag = true;
			
			}
			// ---- タッチしていて・・・
			else
			{
				// On dropping from two fingers to one, re-anchor so the remaining finger does not
				// make a jump.
				if ( pinchFlag == true)
				{
					// ---- ２フリック目登録
					catchPos = touchPos;
				}
				pinchFlag = false;
			}
		}
		
		if ( isTouch == true)
		{
			if ( pinchFlag == true )
			{
				if ( pinchHosei != 0)
				{
					// Example: fingers spreading by 100 px change the size by -0.75, then it is
					// clamped to 0.65..MaxSize.
					camera.orthographicSize += pinchHosei * 0.0075f;
					
					if ( camera.orthographicSize > MaxSize)
					{
						camera.orthographicSize = MaxSize;
					}
					else
					{
						if ( camera.orthographicSize < FirstSize + MinSizeMinus)
						{
							camera.orthographicSize = FirstSize + MinSizeMinus;
						}
					}
				}
			}
			else
			{
				// ---- マイナスしないとドラッグとは逆向きで動いてしまう
				pos = (touchPos - catchPos) * (camera.orthographicSize == 0 ? 1 : camera.orthographicSize); 
				// Scaling by size keeps content under the finger: a 10 px drag at size 1.3 moves
				// the camera 13 units.
				camera.transform.localPosition -= pos;
				// ---- 移動後の場所を保存しておく
				catchPos = touchPos;
			}
		}
		else
		{
			pinchFlag = false;
		}
	}
	
	// ---- 画面外チェック
	void CheckDisplay ()
	{
		// ---- ピンチを離している時
		if (pinchFlag == false)
		{
			// ---- ピンチを終決
			if ( camera.orthographicSize < FirstSize )
			{
				// Eases back 20% of the gap per frame; from 0.65 the first step is 0.07.
				float ineritiaSize = ( FirstSize - camera.orthographicSize ) * Ineritia;
				camera.orthographicSize += ineritiaSize;
				// ---- うまく収束されないことがあるので念の為
				if ( 0.00001f > ineritiaSize )
				{
					camera.orthographicSize = FirstSize;
				}
			}
		}
		// ---- カメラ実態を取得
		pos = camera.transform.localPosition;
		// ---- ピンチで倍率変更があるかもしれないので平面の倍率取得
		float sizePos = 1 / ( camera.orthographicSize == 0 ? 1 : camera.orthographicSize );
		// ---- 画像サイズを倍率で調整 ご（1536*倍率-480）*0.5/倍率(横）
		float posX = ( ( defaultScale.x ) * sizePos - DisplaySizeX ) * 0.5f / sizePos;
		// ---- 画像サイズを倍率で調整 ご（2048*倍率-800）*0.5/倍率(縦）
		float posY = ( ( defaultScale.y ) * sizePos - DisplaySizeY ) * 0.5f / sizePos;
		// ---- 横
		if ( pos.x < -posX )
		{
			pos.x = -posX;
		}
		else if ( pos.x > posX )
		{
			pos.x = posX;
		}
		// ---- 縦
		if ( pos.y < -posY )
		{
			pos.y = -posY;
		}
		else if ( pos.y > posY )
		{
			pos.y = posY;
		}
		// ---- カメラ実態保存
		camera.transform.localPosition = pos;
	}

	/// <summary>
	/// Only writes a fixed log line; it changes no state.
	/// </summary>
	void Test ()
	{
		// ---- タッチ処理が実行されたか確認
		Debug.Log("タッチ！");
	}
	
}
