// Server calls (Service), sharing (NormalTweetButton), enum labels (Cross.Ext), the map camera (TouchMove) and the
// scenes (StartManager, SceneManager with LoadManager's fades).
using System;
using System.Collections.Generic;
using System.Linq;
using Cross;
using Cross.Android.Utility;
using GameServerStandIn;
using ObveZa.MonoBehaviour.WWW.Json;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the server calls, the share button, the enum-label helpers, the map camera's touch
/// handling and scene switching, using the local GameServer and the engine's simulated input and
/// frames. xUnit builds a new instance per test, and the constructor and Dispose both reset the
/// static social flags and Facebook user id that several tests change. Server tests compare the
/// exact form body posted to a path, and the callbacks append to calls so their order can be
/// asserted. Sharing is observed through the text written to Debug.output, which ShareButton
/// redirects into log.
/// </summary>
public class ServicesTests : IDisposable
{
	public ServicesTests() { ResetStatics(); }

	public void Dispose() { ResetStatics(); }

	/// <summary>
	/// Runs before and after every test, so a flag left set by one test can't change another's
	/// outcome.
	/// </summary>
	static void ResetStatics()
	{
		TwitterManager.IsExistApplication = LineManager.IsExistApplication = false;
		DiamondShop.ResultSocialLineFlag = false;
		FB.UserId = string.Empty;
	}

	// ---- server calls

	readonly List<string> calls = new List<string>();
	/// <summary>
	/// Each access makes a new delegate, but all of them append to the same calls list, which
	/// records the order in which Service invoked them.
	/// </summary>
	Action<JsonOperation> Success { get { return j => calls.Add("success"); } }
	Action<JsonOperation> Failure { get { return j => calls.Add("failure"); } }
	Action<JsonOperation> Finally { get { return j => calls.Add("finally"); } }

	static string Posted(string path)
	{
		// Single fails unless exactly one request went to this exact path, not merely a path
		// ending with it.
		GameServer.Request request = Assert.Single(Host.Server.Requests, r => r.path == path);
		// Fields are joined in their recorded order, so the expected strings also check the order
		// in which fields were added.
		return string.Join("&", request.fields.Select(f => f.Key + "=" + f.Value));
	}

	[Fact]
	public void UpdateUserStatusPostsEveryFieldToTheServerAndRunsSuccessThenFinally()
	{
		Host.NewGame();
		// The 12.9 given for user_state02 posts as 12, so the double is truncated. user_state06
		// and user_state09 are never posted.
		Service.UpdateUserStatus(Success, Failure, Finally, "1.2", "dev1", "JP", "Tama", 3, 12.9, 4, 5, 6, 70, 8, 90,
			"ach", "ev", "dif", "items", true, "hi", 11, 12);
		Host.Flush();

		Assert.Equal("app_ver=1.2&device_id=dev1&country_code=JP&user_name=Tama&user_state01=3&user_state02=12&user_state03=4"
			+ "&user_state04=5&user_state05=6&user_state07=70&user_state08=8&user_state10=90&user_achieve=ach&user_event=ev"
			+ "&user_difficult=dif&user_items=items&push_flag=1&comment=hi&icon_id=11&user_level=12",
			Posted("/jewels12web/rest/user/updateUserStatus"));
		Assert.Equal(new[] { "success", "finally" }, calls);
	}

	[Fact]
	public void UpdateUserStatusLeavesOutTheOptionalFieldsAtTheirEmptyValues()
	{
		Host.NewGame();
		// user_name, user_state08, icon_id and user_level are left out at "" or 0, but
		// user_state03 still posts 0 and comment posts empty. 0.5 posts as 0, false posts
		// push_flag=0, and null callbacks are accepted.
		Service.UpdateUserStatus(null, null, null, "1.2", "dev1", "JP", "", 3, 0.5, 0, 5, 6, 70, 0, 90,
			"ach", "ev", "dif", "items", false, "", 0, 0);
		Host.Flush();

		Assert.Equal("app_ver=1.2&device_id=dev1&country_code=JP&user_state01=3&user_state02=0&user_state03=0"
			+ "&user_state04=5&user_state05=6&user_state07=70&user_state10=90&user_achieve=ach&user_event=ev"
			+ "&user_difficult=dif&user_items=items&push_flag=0&comment=",
			Posted("/jewels12web/rest/user/updateUserStatus"));
	}

	[Theory]
	[InlineData("DeleteFlg", "/jewels12web/rest/user/updateUserStatus", "device_id=dev1&delete_flg=0")]
	[InlineData("Load", "/jewels12web/rest/user/loadUserStatusJewel12d", "device_id=dev1")]
	[InlineData("InsertFacebook", "/jewels12web/rest/facebook/insertFacebook",
		"facebook_id=fb1&request_id=req1&int01=1&int02=2&int03=3&int04=4&int05=5&string01=a&string02=b&string03=c&string04=d&string05=e")]
	[InlineData("FacebookUser", "/jewels12web/rest/facebook/updateFacebookUser", "facebook_id=fb1&request_id=req1")]
	[InlineData("SignedInFacebookUser", "/jewels12web/rest/facebook/updateFacebookUser", "facebook_id=fb9&request_id=")]
	[InlineData("ChangeCode", "/jewels12web/rest/device/loadChangeCode", "device_id=dev1")]
	[InlineData("DeviceChange", "/jewels12web/rest/device/executeDeviceChange", "device_id=dev1&invitation_code=inv1&change_code=chg1")]
	public void EachCallPostsItsFieldsToItsPath(string call, string path, string fields)
	{
		Host.NewGame();
		// The no-argument UpdateFacebookUser reads this id, which is why its row posts
		// facebook_id=fb9 with an empty request_id.
		FB.UserId = "fb9";
		// Calls that take no callbacks must leave calls empty.
		bool callbacks = true;
		switch (call)
		{
			case "DeleteFlg": Service.UpdateUserStatusDeleteFlg(Success, Failure, Finally, "dev1"); break;
			case "Load": Service.LoadUserStatusJewel12(Success, Failure, Finally, "dev1"); break;
			case "InsertFacebook": Service.InsertFacebook("fb1", "req1", 1, 2, 3, 4, 5, "a", "b", "c", "d", "e"); callbacks = false; break;
			case "FacebookUser": Service.UpdateFacebookUser("fb1", "req1", Success, Failure, Finally); break;
			case "SignedInFacebookUser": Service.UpdateFacebookUser(); callbacks = false; break;
			case "ChangeCode": Service.DeviceLoadChangeCode(Success, Failure, Finally, "dev1"); break;
			case "DeviceChange": Service.DeviceExecuteDeviceChange(Success, Failure, Finally, "dev1", "inv1", "chg1"); break;
		}
		Host.Flush();

		Assert.Equal(fields, Posted(path));
		Assert.Equal(callbacks ? new[] { "success", "finally" } : new string[0], calls);
	}

	// ---- sharing

	class Receiver : MonoBehaviour
	{
		public int shared;
		/// <summary>
		/// The share button invokes this by name through methodName; the counter shows how many
		/// times it ran.
		/// </summary>
		void Shared() { shared++; }
	}

	readonly System.IO.StringWriter log = new System.IO.StringWriter();

	/// <summary>The last text the app shared, as the stand-in logs it (null if none).</summary>
	string SharedText(string app)
	{
		string mark = "[" + app + "] shared: ";
		string all = log.ToString();
		int start = all.LastIndexOf(mark);
		if (start < 0) return null;
		string rest = all.Substring(start + mark.Length);
		int end = rest.IndexOf(Environment.NewLine + "[");
		// Takes the text after the last marker, up to the next line that starts with "[" or to the
		// end without its final newline. For example, "[Twitter] shared: edited" plus a newline
		// gives "edited".
		return end < 0 ? rest.Substring(0, rest.Length - Environment.NewLine.Length) : rest.Substring(0, end);
	}

	/// <summary>The stage's share button, its panel shown as after a clear (the stage picks Twitter or LINE at random: Twitter here).</summary>
	NormalTweetButton ShareButton(out Receiver receiver)
	{
		Host.NewGame();
		// Redirected after NewGame, which sends Debug.output to TextWriter.Null.
		UnityEngine.Debug.output = log;
		WorldManager.SetStageNumber(1);
		Host.Load("Stage");
		StageModeManager stage = Host.Find<StageModeManager>();
		// Forced false after the stage loads, so the button starts out sharing through Twitter.
		DiamondShop.ResultSocialLineFlag = false;
		stage.social.SetActive(true);
		Engine.Frame();
		NormalTweetButton button = stage.snsButton;
		receiver = new GameObject("Receiver").AddComponent<Receiver>();
		// The success message goes to the Receiver, so a successful share shows up as
		// receiver.shared.
		button.target = receiver.gameObject;
		button.methodName = "Shared";
		return button;
	}

	[Fact]
	public void ATapTweetsTheEditedTextAndSendsMethodNameToTargetOnSuccess()
	{
		NormalTweetButton button = ShareButton(out Receiver receiver);
		Assert.Equal(button.text, button.textLabel.text);
		Assert.Equal(button.text, button.input.value);
		TwitterManager.IsExistApplication = true;
		button.textLabel.text = "edited";	// what the player types shows in the input's label

		Scenes.Click("ShareButton");

		// The edited label text, not button.text, is shared through Twitter only, and the receiver
		// gets exactly one callback.
		Assert.Equal("edited", SharedText("Twitter"));
		Assert.Null(SharedText("LINE"));
		Assert.Equal(1, receiver.shared);
		Assert.False(button.errorWindow.openFlag);
	}

	[Theory]
	[InlineData(true, false, false, "LINE", null)]	// the shop's LINE flag; without InputFlag the button's text itself
	[InlineData(true, true, true, "Twitter", "edited")]		// a Twitter-only button ignores the LINE flag
	public void TheShopsLineFlagSharesThroughLineUnlessTheButtonIsTwitterOnly(bool lineFlag, bool twitterOnly, bool inputFlag, string app, string text)
	{
		NormalTweetButton button = ShareButton(out Receiver receiver);
		TwitterManager.IsExistApplication = LineManager.IsExistApplication = true;
		DiamondShop.ResultSocialLineFlag = lineFlag;
		button.twitterOnly = twitterOnly;
		button.InputFlag = inputFlag;
		button.textLabel.text = "edited";

		Scenes.Click("ShareButton");

		// When a row expects no edited text, the button's own text is what should have been
		// shared.
		Assert.Equal(app == "LINE" ? text ?? button.text : null, SharedText("LINE"));
		Assert.Equal(app == "Twitter" ? text ?? button.text : null, SharedText("Twitter"));
		Assert.Equal(1, receiver.shared);
	}

	[Theory]
	[InlineData(true, false, "インストールしてないよ！")]	// Twitter missing (LINE there)
	[InlineData(false, true, "Not installed!")]		// LINE missing (Twitter there)
	public void WithoutTheAppTheNotInstalledWindowOpensAndNothingIsShared(bool japanese, bool lineFlag, string message)
	{
		NormalTweetButton button = ShareButton(out Receiver receiver);
		MainManager.instance.japanese = japanese;
		DiamondShop.ResultSocialLineFlag = lineFlag;
		// The app the button targets is the one marked missing: Twitter in the first row, LINE in
		// the second. The message language follows japanese.
		TwitterManager.IsExistApplication = lineFlag;
		LineManager.IsExistApplication = !lineFlag;

		Scenes.Click("ShareButton");

		// The error window opens with the message, nothing is logged as shared and the receiver is
		// not called.
		Assert.True(button.errorWindow.GetWindowActiveInHierarchy());
		Assert.Equal(message, button.errorLabel.text);
		Assert.Null(SharedText("Twitter"));
		Assert.Null(SharedText("LINE"));
		Assert.Equal(0, receiver.shared);
	}

	// ---- enum labels

	enum Fur
	{
		[EnumLabel("三毛")] Calico,
		[EnumLabel("黒")] Black,
		/// <summary>
		/// Carries no EnumLabel, so ToLabel has nothing to return for it.
		/// </summary>
		Plain,
	}

	[Fact]
	public void ToLabelGivesTheMembersLabelAndThrowsForAMemberWithout()
	{
		Assert.Equal("黒", Fur.Black.ToLabel());
		Assert.Equal("三毛", Fur.Calico.ToLabel());
		Assert.Throws<ArgumentException>(() => Fur.Plain.ToLabel());
	}

	[Fact]
	public void ThrowIfReturnsTheValueOrThrowsTheGivenException()
	{
		var error = new InvalidOperationException();
		// A value that fails the predicate is returned unchanged; one that passes throws the very
		// exception instance given.
		Assert.Equal(3, 3.ThrowIf(v => v < 0, error));
		Assert.Same(error, Assert.Throws<InvalidOperationException>(() => (-1).ThrowIf(v => v < 0, error)));
	}

	// ---- the map camera

	static Camera MapCamera(bool returning = false)
	{
		Host.NewGame();
		// A star for stage 1 counts as a returning player, which starts the camera at size 1.3.
		if (returning) SaveData.instance.data.stageStars.Add(1);
		Host.Load("StageSelect000");
		return Host.Find<TouchMove>().camera;
	}

	static void Pinch(float spread, TouchPhase phase)
	{
		// Two touches centred on (320, 480) and spread apart horizontally; the second has fingerId
		// 1.
		Input.SetTouches(new Touch { position = new Vector2(320 - spread / 2, 480), phase = phase },
			new Touch { fingerId = 1, position = new Vector2(320 + spread / 2, 480), phase = phase });
		Engine.Frame();
	}

	static void AssertView(Camera camera, float x, float y)
	{
		// Compared to two decimal places.
		Assert.Equal(x, camera.transform.localPosition.x, 2);
		Assert.Equal(y, camera.transform.localPosition.y, 2);
	}

	[Fact]
	public void SpreadingTwoFingersZoomsInAfterTwoFramesAndTheViewEasesBackToOneOnRelease()
	{
		Camera camera = MapCamera();
		Assert.Equal(1f, camera.orthographicSize);
		// The Began frame and the first Moved frame only set the baseline distance.
		Pinch(200, TouchPhase.Began);
		Pinch(240, TouchPhase.Moved);
		Assert.Equal(1f, camera.orthographicSize);	// a new pinch waits two frames
		Pinch(280, TouchPhase.Moved);
		Assert.Equal(0.7f, camera.orthographicSize, 4);	// 40 px wider: 0.0075 each

		// On release the size eases back by a fifth of the gap each frame: 0.7 + 0.3 / 5 = 0.76,
		// and 1 after 60 frames.
		Input.SetTouches();
		Engine.Frame();
		Assert.Equal(0.76f, camera.orthographicSize, 4);	// a fifth of the way back
		Engine.Frames(60);
		Assert.Equal(1f, camera.orthographicSize);
	}

	[Theory]
	[InlineData(400, 100, 2.56f)]	// pinched in: no further than the 2048-high image fills the 800-high display
	[InlineData(100, 400, 0.65f)]	// spread out: no nearer than 0.65
	public void PinchingStopsAtTheZoomLimits(float from, float to, float size)
	{
		Camera camera = MapCamera();
		// The Moved frame at the same spread sets a 300 px baseline change. At 0.0075 per pixel,
		// pinching in would reach 3.25 but stops at 2.56; spreading out would reach -1.25 but
		// stops at 0.65.
		Pinch(from, TouchPhase.Began);
		Pinch(from, TouchPhase.Moved);
		Pinch(to, TouchPhase.Moved);
		Assert.Equal(size, camera.orthographicSize, 4);
	}

	[Theory]
	[InlineData(false, 1f, 100f)]
	[InlineData(true, 1.3f, 130f)]	// a returning player starts zoomed out; a drag moves the view by its pixels times the zoom
	public void OneFingerDragsTheViewAtTheStartZoom(bool returning, float size, float moved)
	{
		Camera camera = MapCamera(returning);
		Assert.Equal(size, camera.orthographicSize);
		// The finger moves 100 px left and down, and the view moves the opposite way by 100 times
		// the zoom: 100 at size 1, 130 at 1.3.
		Scenes.Drag(new Vector3(320, 480), new Vector3(220, 380));
		AssertView(camera, moved, moved);
	}

	[Fact]
	public void TheViewStaysInsideTheMapImage()
	{
		Camera camera = MapCamera();
		Scenes.Drag(new Vector3(0, 0), new Vector3(640, 960));
		AssertView(camera, -528, -624);	// (1536 - 480) / 2, (2048 - 800) / 2
		// From -528, -624 the first drag reaches 112, 336; the second would overshoot and stops at
		// 528, 624.
		Scenes.Drag(new Vector3(640, 960), new Vector3(0, 0));
		Scenes.Drag(new Vector3(640, 960), new Vector3(0, 0));
		AssertView(camera, 528, 624);

		Pinch(400, TouchPhase.Began);
		Pinch(400, TouchPhase.Moved);
		Pinch(100, TouchPhase.Moved);	// zoomed out to 2.56: the image's height just fills the view
		// At 2.56 the limits are (1536 - 480 * 2.56) / 2 = 153.6 across and (2048 - 800 * 2.56) /
		// 2 = 0 up.
		AssertView(camera, 153.6f, 0);
	}

	[Fact]
	public void TouchesAreIgnoredWhileAMessageWindowShowsAndTheHeldFingerIsReanchoredAfter()
	{
		Camera camera = MapCamera();
		// Takes the first active MessageWindow and marks it open.
		MessageWindow window = Resources.FindObjectsOfTypeAll(typeof(MessageWindow)).Cast<MessageWindow>().First(w => w.gameObject.activeInHierarchy);
		window.openFlag = true;
		Scenes.Drag(new Vector3(320, 480), new Vector3(220, 380));
		AssertView(camera, 0, 0);

		Input.SetTouches(new Touch { position = new Vector2(320, 480), phase = TouchPhase.Began });
		Engine.Frame();
		window.openFlag = false;
		Input.SetTouches(new Touch { position = new Vector2(220, 380), phase = TouchPhase.Moved });
		Engine.Frame();
		AssertView(camera, 0, 0);	// the finger is taken up where it is now
		// From the new anchor at 220 the finger moves 20 px left, so the view shifts +20 at size
		// 1.
		Input.SetTouches(new Touch { position = new Vector2(200, 380), phase = TouchPhase.Moved });
		Engine.Frame();
		AssertView(camera, 20, 0);
	}

	// ---- scenes

	[Fact]
	public void StartManagerLoadsTitleOnItsSecondFrame()
	{
		Host.NewGame();
		Application.LoadLevel("Start");
		Engine.Frame();
		Assert.Equal("Start", Application.loadedLevelName);
		Engine.Frame();
		Assert.Equal("Title", Application.loadedLevelName);
	}

	static GameObject SceneObject(SceneManager.Scene scene)
	{
		// First throws if the scene manager holds no object for this scene.
		return Global.scene.sceneObject.First(o => o.scene == scene).gameObject;
	}

	[Fact]
	public void SceneChangeFadesOutSwapsTheSceneObjectAndFadesIn()
	{
		Host.NewGame();
		Engine.Frames(30);
		SceneManager manager = Global.scene;
		LoadManager load = manager.load;
		Assert.True(SceneObject(SceneManager.Scene.Title).activeInHierarchy);
		Assert.False(load.gameObject.activeSelf);

		// SceneChange only starts the fade-out; both scene objects keep their state on this frame.
		manager.SceneChange(SceneManager.Scene.Main);
		Assert.True(SceneObject(SceneManager.Scene.Title).activeInHierarchy);
		Assert.False(SceneObject(SceneManager.Scene.Main).activeInHierarchy);

		Engine.Frames(load.fadeFrames);	// faded out: the scenes swap, the fade-in starts
		GameObject main = SceneObject(SceneManager.Scene.Main), title = SceneObject(SceneManager.Scene.Title);
		Assert.True(main.activeInHierarchy);
		// The incoming scene is unparented at scale one; the outgoing one is deactivated and kept
		// under the SceneManager.
		Assert.Null(main.transform.parent);
		Assert.Equal(Vector3.one, main.transform.localScale);
		Assert.False(title.activeSelf);
		Assert.Same(manager.transform, title.transform.parent);
		Assert.Equal(1f, load.fade.alpha);
		Assert.True(load.gameObject.activeSelf);

		// The fade-in brings alpha back to 0, hides the LoadManager and records the new scene.
		Engine.Frames(load.fadeFrames);
		Assert.Equal(0f, load.fade.alpha);
		Assert.False(load.gameObject.activeSelf);
		Assert.Equal(SceneManager.Scene.Main, manager.scene);
	}

	[Theory]
	[InlineData(false, SceneManager.Scene.None, SceneManager.Scene.Game, SceneManager.Scene.Title)]
	[InlineData(false, SceneManager.Scene.Game, SceneManager.Scene.Ranking, SceneManager.Scene.Game)]
	[InlineData(true, SceneManager.Scene.Game, SceneManager.Scene.Ranking, SceneManager.Scene.Ranking)]
	[InlineData(true, SceneManager.Scene.Game, SceneManager.Scene.None, SceneManager.Scene.Title)]
	public void TheTitleShowsItsStartSceneOrTheDevelopScene(bool isDevelop, SceneManager.Scene start, SceneManager.Scene develop, SceneManager.Scene shown)
	{
		Host.NewGame();
		Application.LoadLevel("Title");
		// With develop on and a scene other than None, that scene is shown. Otherwise the start
		// scene is shown, and Title takes its place when the start is None or develop is on with
		// None.
		Global.scene.scene = start;
		Global.scene.develop = new SceneManager.Develop(isDevelop, develop);
		Engine.Frames(30);

		// Each scene object is active exactly when it is the expected one.
		foreach (SceneManager.SceneObject o in Global.scene.sceneObject)
			Assert.Equal(o.scene == shown, o.gameObject.activeInHierarchy);
	}
}
