using UnityEngine;

/// <summary>
/// シーン切り替えのフェード。終わったら SceneManager に知らせる
/// </summary>
public class LoadManager : MonoBehaviour
{
	// 画面をおおう画像（なくてもよい）
	public UIWidget fade;
	// フェードのフレーム数
	public int fadeFrames = 10;

	int frame;
	// 1 = フェードアウト中, -1 = フェードイン中, 0 = なし
	int direction;

	public void StartFadeOut()
	{
		direction = 1;
		frame = 0;
		SetAlpha(0f);
	}

	public void StartFadeIn()
	{
		direction = -1;
		frame = 0;
		SetAlpha(1f);
	}

	void Update()
	{
		if (direction == 0) return;

		frame++;
		float t = Mathf.Min(1f, (float)frame / fadeFrames);
		SetAlpha(direction > 0 ? t : 1f - t);
		if (frame < fadeFrames) return;

		// FinishFadeOut starts the fade-in at once, so the state is cleared first.
		int finished = direction;
		direction = 0;
		if (finished > 0) {
			Global.scene.FinishFadeOut();
		} else {
			Global.scene.FinishFadeIn();
		}
	}

	void SetAlpha(float alpha)
	{
		if (fade != null) {
			fade.alpha = alpha;
		}
	}
}
