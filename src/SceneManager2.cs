/*
 * Singleton kept across scenes that logs a scene name and loads that scene with
 * Application.LoadLevel. Later copies destroy themselves in Awake.
 */
using UnityEngine;

/// <summary>
/// シーン読み込み。シーンをまたいで残るシングルトン
/// </summary>
public class SceneManager2 : MonoBehaviour
{
	public static SceneManager2 instance;

	void Awake()
	{
		if (instance != null && instance != this) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void Load(string sceneName)
	{
		Debug.Log("SceneManager2.Load " + sceneName);
		Application.LoadLevel(sceneName);
	}
}
