using UnityEngine;

/// <summary>
/// 会話イベントの表示物（ステージでは開始時に隠す）
/// </summary>
public class TalkEvent : MonoBehaviour
{
}
