using UnityEngine;

/// <summary>
/// どこからでも使う値
/// </summary>
public class Global
{
	const string DeviceIdKey = "DeviceId";

	public static SceneManager scene;

	/// <summary>
	/// 端末 ID（初回に作って PlayerPrefs に保存）
	/// </summary>
	public static string deviceId
	{
		get {
			if (!PlayerPrefs.HasKey(DeviceIdKey)) {
				PlayerPrefs.SetString(DeviceIdKey, System.Guid.NewGuid().ToString("N"));
				PlayerPrefs.Save();
			}
			return PlayerPrefs.GetString(DeviceIdKey);
		}
	}
}
