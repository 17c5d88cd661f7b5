/// <summary>
/// チュートリアルステージのデータ（StageData.tutorialStageData の要素）。
/// The files only declare the list; nothing in them reads an entry, so it carries no members.
/// </summary>
public class TutorialStageData
{
}
