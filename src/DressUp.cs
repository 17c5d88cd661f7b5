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
		Head,
		Face,
		Body,
		Back,
		Max,
	}
}
