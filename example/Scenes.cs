// The host's scenes (Unity's scene files are not written): builds the objects each scene holds, wired as the
// game's code expects, and passes taps, drags and clicks to them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ObveZa.MonoBehaviour.WWW.Json;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Types a scene holds once: a field of such a type points at the scene's one object.</summary>
	static readonly Type[] shared = { typeof(StageModeManager), typeof(GameManager), typeof(BlockManager), typeof(CageManager),
		typeof(DressUpWindow), typeof(AchieveManager), typeof(BuyDiamondWindow), typeof(HamsterAnimation), typeof(TimeGauge),
		typeof(ResultWindow), typeof(StarManager), typeof(LevelMeter), typeof(LevelUpManager), typeof(LoadManager) };

	/// <summary>Starts the game as the engine does: the first scene, "Start".</summary>
	public static void Start()
	{
		Engine.SceneBuilder = Build;
		Application.LoadLevel("Start");
	}

	public static void Build(string name)
	{
		switch (name)
		{
			case "Start": BuildStart(); break;
			case "Title": BuildTitle(); break;
			case "StageSelect000": BuildStageSelect(); break;
			case "Stage": BuildStage(); break;
			case "Cage": BuildCageParts(); break;
		}
	}

	static void BuildStart()
	{
		GameObject main = New("Main", null, false);
		main.AddComponent<SaveData>();
		CatAtlasList atlases = main.AddComponent<CatAtlasList>();
		for (int i = 0; i < 3; i++) atlases.catAtlasList.Add(New("CatAtlas" + i, main.transform).AddComponent<UIAtlas>());
		MainManager mainManager = main.AddComponent<MainManager>();
		mainManager.catAtlasList = atlases;
		// the information dialog (it stays with Main in every scene): OpenInformationDialog opens it, its OK closes it
		MessageWindow information = mainManager.informationDialog = StageWindow("InformationDialog", main.transform);
		information.text = "お知らせ";
		StageButton("InformationOkButton", "OK", information.window.transform, (information.gameObject, "Close"));
		atlases.normalSprite = New("NormalSprite", main.transform).AddComponent<UISprite>();
		atlases.normalSprite.atlas = New("Normal", main.transform).AddComponent<UIAtlas>();
		main.AddComponent<SceneManager2>();
		Activate(main);
		Activate(New("StartManager", null, false), typeof(StartManager));
	}

	static void BuildTitle()
	{
		GameObject root = New("SceneManager", null, false);
		SceneManager manager = root.AddComponent<SceneManager>();
		manager.develop = new SceneManager.Develop(false, SceneManager.Scene.None);
		manager.load = New("Load", root.transform, false).AddComponent<LoadManager>();
		UISprite fade = New("Fade", manager.load.transform).AddComponent<UISprite>();
		fade.spriteName = "black";
		manager.load.fade = fade;
		Activate(manager.load.gameObject);
		manager.sceneObject = new[] { SceneManager.Scene.Title, SceneManager.Scene.Main, SceneManager.Scene.Game, SceneManager.Scene.Ranking }
			.Select(s => new SceneManager.SceneObject(Label(New(s + "Scene", null), s.ToString()), s)).ToArray();
		// each scene's buttons to the others (the authored buttons call SceneChange with their scene)
		foreach (SceneManager.SceneObject from in manager.sceneObject)
			foreach (SceneManager.SceneObject to in manager.sceneObject.Where(o => o != from))
				Label(New(to.scene + "Button", from.gameObject.transform), "> " + to.scene).AddComponent<SceneButton>().scene = to.scene;
		Activate(root);
	}

	static void BuildStageSelect()
	{
		GameObject map = New("Map", null);
		map.AddComponent<UISprite>();
		map.transform.localScale = new Vector3(1536, 2048, 1);
		GameObject camera = New("MapCamera", null, false);
		camera.AddComponent<Camera>();
		camera.AddComponent<TouchMove>().background = map;
		Activate(camera);

		GameObject achieve = New("AchieveManager", null, false);
		AchieveManager achieveManager = achieve.AddComponent<AchieveManager>();
		achieveManager.framePrefab = Activate(New("AchieveFrame", achieve.transform, false), typeof(AchieveBase)).GetComponent<AchieveBase>();
		// each frame's get button sends to its own frame (copies point at their copy)
		achieveManager.framePrefab.getButton.AddComponent<TouchMessage>().sendObjects.Add(new TouchMessage.SendObject { sendObject = achieveManager.framePrefab.gameObject, methodName = "GetItem" });
		achieveManager.framePrefab.gameObject.SetActive(false);
		Activate(achieve);
		WireAchieves(achieveManager);

		BuildShop();
	}

	static void BuildStage()
	{
		GameObject root = New("StageModeManager", null, false);
		GameObject board = New("Board", null, false);
		BlockManager blocks = board.AddComponent<BlockManager>();
		blocks.eyeCamera = New("EyeCamera", board.transform).AddComponent<Camera>();
		blocks.eyeCamera.orthographicSize = 480;
		blocks.blockScale = New("BlockScale", board.transform);
		blocks.blockBase = BlockBase(blocks.blockScale.transform);
		for (int i = 0; i < blocks.spriteNames.Count; i++) blocks.particleMaterials.Add(new Material("particle_" + i));
		blocks.slowBlockExplosionMaterial = new Material("slow_block_explosion");
		Activate(board);
		StageModeManager stage = root.AddComponent<StageModeManager>();
		stage.blockManager = blocks;
		// the colour targets' template (hidden): InitMission clones it per colour
		GameObject icon = New("ColorIcon", root.transform, false);
		New("Sprite", icon.transform).AddComponent<UISprite>();
		New("Label", icon.transform).AddComponent<UILabel>();
		Set(stage, "colorIconOriginal", icon);
		BuildStageParts(root, stage, blocks);
		BuildBoosterParts(root, stage);
		Activate(root);
	}

	/// <summary>A frame, once the answers to the requests sent so far have come (the network stand-in hands them on in it).</summary>
	public static void Frame()
	{
		JsonManager.WaitAll(3000);
		Engine.Frame();
	}

	/// <summary>A tap at a screen point: the finger goes down and comes up there.</summary>
	public static void Tap(Vector3 pos) { Drag(pos, pos); }

	/// <summary>One finger down at a, moved to b, up at b (a frame each).</summary>
	public static void Drag(Vector3 a, Vector3 b)
	{
		Input.SetMouseDown(a);
		Input.SetTouches(new Touch { position = a, phase = TouchPhase.Began });
		Frame();
		Input.SetTouches(new Touch { position = b, phase = TouchPhase.Moved });
		Frame();
		Input.SetMouseUp(b);
		Input.SetTouches(new Touch { position = b, phase = TouchPhase.Ended });
		Frame();
		Input.SetTouches();
		Frame();
	}

	/// <summary>Two fingers centred on c, spread apart from spread1 to spread2 pixels in steps of 20 (a frame a step), then lifted.</summary>
	public static void Pinch(Vector3 c, float spread1, float spread2)
	{
		int steps = Mathf.Max(1, Mathf.CeilToInt(Mathf.Abs(spread2 - spread1) / 20f));
		for (int i = 0; i <= steps + 2; i++)
		{
			float spread = spread1 + (spread2 - spread1) * Math.Clamp((i - 1f) / steps, 0f, 1f);
			TouchPhase phase = i == 0 ? TouchPhase.Began : i <= steps + 1 ? TouchPhase.Moved : TouchPhase.Ended;
			Input.SetTouches(new Touch { position = c - new Vector3(spread / 2, 0), phase = phase }, new Touch { fingerId = 1, position = c + new Vector3(spread / 2, 0), phase = phase });
			Frame();
		}
		Input.SetTouches();
		Frame();
	}

	/// <summary>NGUI's click on a shown object: OnClick goes to its scripts (the TouchMessage on it among them).</summary>
	public static void Click(string name)
	{
		GameObject target = Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		if (target == null) throw new ArgumentException("no shown object named " + name);
		Collider collider = target.GetComponent<Collider>();
		if (collider != null && !collider.enabled) throw new ArgumentException(name + " is off (its collider is disabled)");
		target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		Frame();
	}

	/// <summary>What the screen shows; the board as a grid of block colours (type in brackets when not a plain block).</summary>
	public static string Screen()
	{
		string shown = Engine.Screen(go => go.GetComponent<BlockManager>() != null);
		TouchMove map = Engine.Objects.Select(o => o.GetComponent<TouchMove>()).FirstOrDefault(t => t != null && t.gameObject.activeInHierarchy);
		if (map != null) shown += "MapCamera: view at (" + map.camera.transform.localPosition.x + ", " + map.camera.transform.localPosition.y + "), size " + map.camera.orthographicSize.ToString("0.###") + "\n";
		BlockManager board = Engine.Objects.Select(o => o.GetComponent<BlockManager>()).FirstOrDefault(b => b != null && b.gameObject.activeInHierarchy);
		if (board == null || board.blocks == null) return shown;
		var lines = new List<string>();
		for (int y = board.blockTotalY - 1; y >= 0; y--)
			lines.Add("  " + string.Join(" ", Enumerable.Range(0, board.blockTotalX).Select(x => board.blocks[y, x] == null ? "." : board.blocks[y, x].blockColor + (board.blocks[y, x].type == 0 ? "" : "[" + board.blocks[y, x].type + "]"))));
		return shown + "Board (row " + (board.blockTotalY - 1) + " at the top, x 0 to " + (board.blockTotalX - 1) + "):\n" + string.Join("\n", lines) + "\n";
	}

	public static GameObject Find(string name)
	{
		return Engine.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object named " + name);
	}

	static GameObject New(string name, Transform parent, bool active = true)
	{
		var go = new GameObject(name);
		go.SetActive(active);
		go.transform.parent = parent;
		return go;
	}

	static GameObject Label(GameObject go, string text)
	{
		go.AddComponent<UILabel>().text = text;
		return go;
	}

	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	/// <summary>Adds the given scripts, fills what the scene leaves unset, then shows the object (Awake runs then).</summary>
	static GameObject Activate(GameObject go, params Type[] scripts)
	{
		foreach (Type t in scripts) go.AddComponent(t);
		foreach (Component c in go.GetComponents<MonoBehaviour>()) Fill(c, go, 0);
		go.SetActive(true);
		return go;
	}

	/// <summary>
	/// Fills the serialized fields a scene would set and this one leaves unset: an object of its own (named after the
	/// field, under the owner) for each GameObject or component, the scene's one object for shared types, empty lists.
	/// </summary>
	static void Fill(object target, GameObject owner, int depth)
	{
		for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
		{
			if (t.Assembly != typeof(SaveData).Assembly) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
				object value = f.GetValue(target);
				if (value is UnityEngine.Object o ? (bool)o : value != null)
				{
					if (depth < 2 && !(value is UnityEngine.Object) && f.FieldType.IsSerializable && f.FieldType.IsClass && !(value is IEnumerable)) Fill(value, owner, depth + 1);
					continue;
				}
				object made = Make(f.FieldType, f.Name, owner, depth);
				if (made != null) f.SetValue(target, made);
			}
		}
	}

	static object Make(Type type, string name, GameObject owner, int depth)
	{
		if (type == typeof(string)) return "";
		if (type == typeof(GameObject)) return New(name, owner.transform);
		if (type == typeof(Transform)) return New(name, owner.transform).transform;
		if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
		{
			if (shared.Contains(type))
			{
				UnityEngine.Object[] existing = Resources.FindObjectsOfTypeAll(type);
				if (existing.Length > 0) return existing[0];
			}
			GameObject go = New(name, owner.transform, false);
			Component c = go.AddComponent(type);
			if (c is UISprite sprite && MainManager.instance != null) sprite.atlas = MainManager.instance.catAtlasList.normalSprite.atlas;
			if (depth < 2) Fill(c, go, depth + 1);
			if (c is MessageWindow message)
			{
				// a scene's windows start closed, their text inside them
				message.textLabel.transform.parent = message.window.transform;
				message.window.SetActive(false);
			}
			go.SetActive(true);
			return c;
		}
		if (type.IsArray) return type.GetArrayRank() == 1 ? Array.CreateInstance(type.GetElementType(), 0) : null;
		if (typeof(IList).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(type);
		if (type.IsClass && type.IsSerializable && type.GetConstructor(Type.EmptyTypes) != null && !typeof(Delegate).IsAssignableFrom(type))
		{
			object value = Activator.CreateInstance(type);
			if (depth < 2) Fill(value, owner, depth + 1);
			return value;
		}
		return null;
	}
}

/// <summary>A button of the Title scene: its click changes to its scene through the SceneManager (NGUI's click event).</summary>
public class SceneButton : MonoBehaviour
{
	public SceneManager.Scene scene;

	void OnClick() { Global.scene.SceneChange(scene); }
}
