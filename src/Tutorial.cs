/*
 * Init shows the window only on tutorialStage, and only while no normal stage has a saved star
 * entry.
 */
using UnityEngine;

/// <summary>
/// ステージのチュートリアル。まだどのステージもクリアしていない時、チュートリアルのステージで説明を出す
/// </summary>
public class Tutorial : MonoBehaviour
{
	public GameObject window;
	public int tutorialStage = 1;

	public void Init()
	{
		window.SetActive(WorldManager.GetStageNumber() == tutorialStage && SaveData.instance.data.stageStars.Count == 0);
	}
}
