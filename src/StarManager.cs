/*
 * Shows the result stars. InitStar lights the first prev sprites and stores now as the target, and
 * StartNewStarTween then pops each further star in from scale zero with iTween. Each tween calls
 * NextStarTween by name when it completes, chaining until now or the sprite count is reached, and
 * then EndLevelUpAnime is sent. InitStar must run first.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// リザルトの星。前に取っていた星を点けておき、新しく取った星を 1 つずつ出して最後にステージへ EndLevelUpAnime を送る
/// </summary>
public class StarManager : MonoBehaviour
{
	public List<UISprite> stars = new List<UISprite>();
	public string starOnName = "star_on";
	public string starOffName = "star_off";
	public float tweenTime = 0.5f;
	public bool newStarFlag;

	int starTotal;
	int tweenIndex;

	/// <summary>
	/// 今回の星の数と前の星の数を表示する（新しい星はまだ消したまま）
	/// </summary>
	public void InitStar(int now, int prev)
	{
		starTotal = now;
		tweenIndex = prev;
		newStarFlag = now > prev;

		for (int i = 0; i < stars.Count; i++) {
			stars[i].spriteName = i < prev ? starOnName : starOffName;
			stars[i].transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// 新しく取った星の演出
	/// </summary>
	public void StartNewStarTween()
	{
		NextStarTween();
	}

	void NextStarTween()
	{
		// Example with prev 1, now 3 and five sprites: sprites 1 and 2 tween in turn, then the
		// message goes out. If now is not above prev, the message goes out at once.
		if (tweenIndex < starTotal && tweenIndex < stars.Count) {
			UISprite star = stars[tweenIndex];
			tweenIndex++;
			star.spriteName = starOnName;
			star.transform.localScale = Vector3.zero;
			iTween.ScaleTo(star.gameObject, iTween.Hash("scale", Vector3.one, "islocal", true, "time", tweenTime, "easetype", iTween.EaseType.easeOutBounce, "oncompletetarget", gameObject, "oncomplete", "NextStarTween"));
			return;
		}

		if (GameManager.instance) {
			GameManager.instance.gameObject.SendMessage("EndLevelUpAnime", SendMessageOptions.DontRequireReceiver);
		}
	}
}
