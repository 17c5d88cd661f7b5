/// <summary>
/// チュートリアルステージのデータ（StageData.tutorialStageData の要素）。
/// </summary>
public class TutorialStageData
{
}
