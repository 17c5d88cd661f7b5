using UnityEngine;

/// <summary>
/// 新しいネコを手に入れた時のウィンドウ
/// </summary>
public class UnlockManager : MonoBehaviour
{
	public GameObject window;
	public CatManager catManager;

	/// <summary>
	/// catId のネコを出してウィンドウを開く
	/// </summary>
	public void UnlockCat(int catId)
	{
		catManager.ChangeAtlas(catId, 0);
		catManager.SetDefaultScale();
		window.SetActive(true);
	}

	/// <summary>
	/// 閉じるボタン
	/// </summary>
	public void Close()
	{
		window.SetActive(false);
	}
}
