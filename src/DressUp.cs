/// <summary>
/// 着せ替え
/// </summary>
public class DressUp
{
	/// <summary>
	/// 着せ替えの種類（ハムスターの 4 か所）
	/// </summary>
	public enum Type
	{
		Head,	// 頭
		Body,	// 服
		Face,	// 顔
		Tail,	// 尻尾
		Max,
	}
}
