/*
 * Static wrappers for the game server's REST calls. Each builds a flat list of alternating key and
 * value strings and hands it to JsonManager.Create. It then starts the operation at once and
 * returns it so callers can keep it. Success, failure and finally callbacks are passed through
 * unchanged, except in InsertFacebook and the parameterless UpdateFacebookUser, which supply none.
 */
using UnityEngine;
using ObveZa.MonoBehaviour.WWW;
using ObveZa.MonoBehaviour.WWW.Json;
using System;
using System.Collections.Generic;

/// <summary>
/// プレイヤー情報の問合せ
/// </summary>
public static class Service
{

	/// <summary>
	/// プレイヤー情報の更新を行います。
	/// </summary>
	public static JsonOperation UpdateUserStatus(
		Action<JsonOperation> success
		, Action<JsonOperation> failure
		, Action<JsonOperation> @finally
		, string appVer
		, string deviceId
		, string country
		, string userName
		, int stage
		, double playTime
		, int eventStars
		, int star
		, int level
		, int tapPoints
		, int eventId
		, int diamondNum
		, string userAchieve
		, string userEvent
		, string userDifficult
		, string userItems
		, bool notificationFlag
		, string comment
		, int catId
		, int bedId
	)
	{

		// Keys and values are added in pairs, so the array passed to Create always alternates key,
		// value.
		var args = new List<string>();
		args.Add("app_ver");
		args.Add(appVer);
		args.Add("device_id");
		args.Add(deviceId);
		args.Add("country_code");
		args.Add(country);
		// A null or empty name omits the user_name pair entirely rather than sending an empty
		// value.
		if (!string.IsNullOrEmpty(userName))
		{
			args.Add("user_name");
			args.Add(userName);
		}
		args.Add("user_state01");
		args.Add(stage.ToString());
		args.Add("user_state02");
		// The cast truncates toward zero: 125.9 seconds is sent as "125".
		args.Add(((int)playTime).ToString());	// doubleだとサーバでエラーになるのでintに変換する
		args.Add("user_state03");
		args.Add(eventStars.ToString());
		args.Add("user_state04");
		args.Add(star.ToString());
		args.Add("user_state05");
		args.Add(level.ToString());
		args.Add("user_state07");
		args.Add(tapPoints.ToString());
		// Negative ids are left out as well, not only zero.
		if (eventId > 0)
		{	// 0で送るとnullエラーになります
			args.Add("user_state08");
			args.Add(eventId.ToString());
		}
		args.Add("user_state10");		// Diamond
		args.Add(diamondNum.ToString());
		args.Add("user_achieve");		// status01
		args.Add(userAchieve);
		args.Add("user_event");			// status02
		args.Add(userEvent);
		args.Add("user_difficult");		// status03
		args.Add(userDifficult);
		args.Add("user_items");		    // status04
		args.Add(userItems);
		args.Add("push_flag");
		// The boolean is sent as "1" or "0".
		args.Add(notificationFlag ? "1" : "0");
		args.Add("comment");
		args.Add(comment);
		// catId is sent under icon_id, and bedId below under user_level, each only when positive.
		if (catId > 0)
		{
			args.Add("icon_id");
			args.Add(catId.ToString());
		}
		if (bedId > 0)
		{
			args.Add("user_level");
			args.Add(bedId.ToString());
		}

		// Start runs immediately, so callbacks may fire before the caller receives the returned
		// operation.
		var joe = JsonManager.Create("http://api.game-server.example:8080/jewels12web/rest/user/updateUserStatus", success, failure, @finally, args.ToArray());
		joe.Start();

		return joe;
	}

	public static JsonOperation UpdateUserStatusDeleteFlg(
		Action<JsonOperation> success
		, Action<JsonOperation> failure
		, Action<JsonOperation> @finally
		, string deviceId
	)
	{

		// Uses the same endpoint as UpdateUserStatus but sends only device_id and delete_flg set
		// to "0".
		var joe = JsonManager.Create("http://api.game-server.example:8080/jewels12web/rest/user/updateUserStatus", success, failure, @finally
			, "device_id", deviceId, "delete_flg", "0");
		joe.Start();

		return joe;
	}

	public static JsonOperation LoadUserStatusJewel12(
		Action<JsonOperation> success
		, Action<JsonOperation> failure
		, Action<JsonOperation> @finally
		, string deviceId
	)
	{

		var joe = JsonManager.Create("http://api.game-server.example:8080/jewels12web/rest/user/loadUserStatusJewel12d", success, failure, @finally
			, "device_id", deviceId);
		joe.Start();

		return joe;
	}

	public static JsonOperation InsertFacebook(
		string facebookId
		, string requestId
		, int int01
		, int int02
		, int int03
		, int int04
		, int int05
		, string string01
		, string string02
		, string string03
		, string string04
		, string string05
	)
	{
		// This overload takes no callbacks; all five ints are converted to strings.
		var joe = JsonManager.Create("http://api.game-server.example:8080/jewels12web/rest/facebook/insertFacebook"
			, "facebook_id", facebookId
			, "request_id", requestId
			, "int01", int01.ToString()
			, "int02", int02.ToString()
			, "int03", int03.ToString()
			, "int04", int04.ToString()
			, "int05", int05.ToString()
			, "string01", string01
			, "string02", string02
			, "string03", string03
			, "string04", string04
			, "string05", string05
		);
		joe.Start();
		return joe;
	}

	public static JsonOperation UpdateFacebookUser()
	{
		// Sends the current FB.UserId with an empty request id and no callbacks.
		return UpdateFacebookUser(FB.UserId, string.Empty, null, null, null); 
	}

	public static JsonOperation UpdateFacebookUser(
		string facebookId
		, string requestId
		, Action<JsonOperation> success
		, Action<JsonOperation> failure
		, Action<JsonOperation> @finally
	)
	{
		var joe = JsonManager.Create("http://api.game-server.example:8080/jewels12web/rest/facebook/updateFacebookUser", success, failure, @finally
			, "facebook_id", facebookId 
			, "request_id", requestId
		);
		joe.Start();
		return joe;
	}

	/// <summary>
	/// 機種変ボタンをタップした際のサーバー通信を行います。
	/// </summary>
	public static JsonOperation DeviceLoadChangeCode(
		Action<JsonOperation> success
		, Action<JsonOperation> failure
		, Action<JsonOperation> @finally
		, string deviceId
	)
	{

		// Unlike the user calls above, the device-change calls use https.
		var joe = JsonManager.Create("https://api.game-server.example:8080/jewels12web/rest/device/loadChangeCode", success, failure, @finally
			, "device_id", deviceId);
		joe.Start();

		return joe;
	}

	/// <summary>
	/// 機種変最終画面のOKボタンをタップした際のサーバー通信を行います。
	/// </summary>
	public static JsonOperation DeviceExecuteDeviceChange(
		Action<JsonOperation> success
		, Action<JsonOperation> failure
		, Action<JsonOperation> @finally
		, string deviceId
		, string invitationCode
		, string changeCode
	)
	{

		// Sends the device id together with both codes the user entered.
		var joe = JsonManager.Create("https://api.game-server.example:8080/jewels12web/rest/device/executeDeviceChange", success, failure, @finally
			, "device_id", deviceId
			, "invitation_code", invitationCode
			, "change_code", changeCode
		);
		joe.Start();

		return joe;
	}

}
