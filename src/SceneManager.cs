/*
 * Switches between scene objects behind a loading fade. SceneChange records the requested scene
 * and starts load's fade-out. FinishFadeOut then activates the matching scene object and starts
 * the fade-in, and FinishFadeIn hides load. Awake publishes this component to Global.scene.
 */
using UnityEngine;
using System;

public class SceneManager : MonoBehaviour {

    public const Scene INIT_SCENE = Scene.Title;    // 開始シーン

    public Develop develop;
    public SceneObject[] sceneObject;

    public Scene scene;
    public LoadManager load;

    /// <summary>
    /// The one scene object currently shown; ChangeSceneObject parks it before showing the next.
    /// </summary>
    GameObject current;

    void Awake () {

        Global.scene = gameObject.GetComponent<SceneManager>();
    }
	
	void Start () {

        InitSceneObject();
	}

    void InitSceneObject()
    {
        if (sceneObject == null) return;

        // Every entry is parented under this manager and deactivated, so none shows before the
        // first change.
        for (int i = 0; i < sceneObject.Length; ++i)
        {
            if (sceneObject[i] != null)
            {
                sceneObject[i].gameObject.transform.parent = this.transform;
                sceneObject[i].gameObject.SetActive(false);
            }
        }

        // If develop is null, neither branch runs and no scene is started. A None scene falls back
        // to Title in both branches.
        if (develop != null && !develop.isDevelop)
        {
            if (scene == Scene.None) scene = Scene.Title;

            SceneChange(scene);
        }
        else if (develop != null && develop.isDevelop)
        {
            if (develop.scene == Scene.None) develop.scene = Scene.Title;

            SceneChange(develop.scene);
        }
    }

    public void SceneChange(Scene scene)
    {
        // Without load, the call does nothing, and the requested scene is not even recorded.
        if (load == null) return;

        load.gameObject.SetActive(true);

        load.StartFadeOut();

        // Only the scene value changes here; the visible swap waits until FinishFadeOut.
        this.scene = scene;
    }

    void SetScene()
    {
        if (sceneObject == null) return;

        for(int i = 0 ; i < sceneObject.Length ; ++i)
        {
            if (sceneObject[i] != null)
            {
                // The first entry whose scene matches wins. If none matches, current stays shown.
                GameObject sceneGameObject = sceneObject[i].IsChange(scene);

                if (sceneGameObject != null)
                {
                    ChangeSceneObject(sceneGameObject);

                    scene = sceneObject[i].scene;

                    break;
                }
            }
        }
    }

    void ChangeSceneObject(GameObject gameObject)
    {
        if (current != null)
        {
            current.transform.parent = this.transform;
            // The outgoing object goes back under the manager, scaled to 0.0001 and deactivated.
            current.transform.localScale = Vector3.one * 0.0001f;
            current.SetActive(false);
        }

        // The incoming object is detached to the scene root at unit scale.
        gameObject.transform.parent = null;
        gameObject.transform.localScale = Vector3.one;
        gameObject.SetActive(true);

        current = gameObject;
    }

    public void FinishFadeIn()
    {
        // load stays hidden until the next SceneChange reactivates it.
        load.gameObject.SetActive(false);
    }

    public void FinishFadeOut()
    {
        SetScene();

        load.StartFadeIn();
    }


    [Serializable]
    public enum Scene
    {
        None
       ,Main
       ,Title
       ,Game
       ,Ranking
    }

    [Serializable]
    public class SceneObject
    {
        public Scene scene;
        public GameObject gameObject;

        public SceneObject(GameObject gameObject, Scene scene)
        {
            this.gameObject = gameObject;
            this.scene = scene;
        }

        public GameObject IsChange(Scene scene)
        {
            // Null signals no match to SetScene.
            if (this.scene != scene) return null;

            return gameObject;
        }
    }
    
    [Serializable]
    public class Develop
    {
        public bool isDevelop;
        public Scene scene;

        public Develop(bool isDevelop, Scene scene)
        {
            this.isDevelop = isDevelop;
            this.scene = scene;
        }
    }
}
