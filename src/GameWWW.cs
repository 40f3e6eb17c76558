/*
 * Sends the game client's HTTP requests through Unity's WWW and handles each reply. Each public
 * entry point builds a URL or WWWForm, then starts a coroutine on MessageLogic.instance or
 * UIManage.Self. The finished WWW goes to a static callback, which parses the body with LitJson or
 * XmlDocument and writes the result into shared state such as Desk.Players[0], Room, dataStore,
 * DayTaskWWW and GiftList_New, or opens a UI frame. Images are looked up as a local file first,
 * then in Resources, and only then downloaded and cached as PNG, with MapHeadUrl holding back
 * repeat head downloads. VelnetraWWW adds staggered retries under per-attempt and overall time
 * limits, and DetectionHttpIfPass uses it with two static flags to report an unreachable server.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using UnityEngine;

public static class GameWWW
{
	/// <summary>
	/// Passes a delay of 0, so the request waits for completion with no time limit and the callback
	/// never receives a null WWW from a timeout.
	/// </summary>
	public static void DownLoad(string url, WWWForm form, object callbackArg, DownLoadCallback callback)
	{
		MessageLogic.instance.StartCoroutine_Auto(GameWWW.IE_DownLoad(url, form, callbackArg, callback, 0f));
	}

	/// <summary>
	/// Same as DownLoad, but Roomindex and dayTak are carried unchanged to the callback so the
	/// reply handler knows which room and task kind it answers.
	/// </summary>
	public static void DownLoadNew(string url, WWWForm form, object callbackArg, int Roomindex, int dayTak, DownLoadCallbackNew callback)
	{
		MessageLogic.instance.StartCoroutine_Auto(GameWWW.IE_DownLoadNew(url, form, callbackArg, Roomindex, dayTak, callback, 0f));
	}

	/// <summary>
	/// A null form makes a GET request and any form makes a POST. With a non-zero delyTime the
	/// request is abandoned after that many seconds.
	/// </summary>
	private static IEnumerator IE_DownLoadNew(string url, WWWForm form, object callbackArg, int Roomindex, int dayTak, DownLoadCallbackNew callback, float delyTime)
	{
		WWW www;
		if (form == null)
		{
			www = new WWW(url);
		}
		else
		{
			www = new WWW(url, form);
		}
		// A zero limit yields the WWW itself, so the coroutine resumes only once the request has
		// finished, whether it succeeded or failed.
		if (delyTime == 0f)
		{
			yield return www;
		}
		else
		{
			// Otherwise the coroutine polls once per frame. For example, with delyTime 3 and a
			// start at Time.time 10, a request still running at 13.02 sets www to null, and the
			// callback must treat null as a timeout.
			float btime = Time.time;
			while (!www.isDone)
			{
				yield return 1;
				if (Time.time - btime > delyTime)
				{
					www = null;
					break;
				}
			}
		}
		if (callback != null)
		{
			callback(www, callbackArg, Roomindex, dayTak);
		}
		else if (www != null)
		{
			Debug.Log(www.error);
		}
		yield break;
	}

	public static void DownLoad(string url, WWWForm form, object callbackArg, DownLoadCallback callback, float delyTime)
	{
		MessageLogic.instance.StartCoroutine_Auto(GameWWW.IE_DownLoad(url, form, callbackArg, callback, delyTime));
	}

	/// <summary>
	/// Works like IE_DownLoadNew except that the callback receives only the WWW and callbackArg.
	/// </summary>
	private static IEnumerator IE_DownLoad(string url, WWWForm form, object callbackArg, DownLoadCallback callback, float delyTime)
	{
		WWW www;
		if (form == null)
		{
			www = new WWW(url);
		}
		else
		{
			www = new WWW(url, form);
		}
		if (delyTime == 0f)
		{
			yield return www;
		}
		else
		{
			float btime = Time.time;
			while (!www.isDone)
			{
				yield return 1;
				// Elapsed time counts from the first poll, so the effective limit can run one
				// frame past delyTime before www is dropped to null.
				if (Time.time - btime > delyTime)
				{
					www = null;
					break;
				}
			}
		}
		if (callback != null)
		{
			callback(www, callbackArg);
		}
		else if (www != null)
		{
			Debug.Log(www.error);
		}
		yield break;
	}

	/// <summary>
	/// Returns a texture from the cache folder under GameConfig.GameDataPath when the file exists
	/// and decodes. Otherwise it returns the Resources asset of the same relative name, or null.
	/// The 1x1 texture is only a starting size, because LoadImage replaces its size and content
	/// with the decoded image.
	/// </summary>
	public static Texture2D GetTextureFromLocal(string path)
	{
		string text = GameConfig.GameDataPath + path;
		if (File.Exists(text))
		{
			Texture2D texture2D = new Texture2D(1, 1);
			if (texture2D.LoadImage(FileSDK.GetFileData(text)))
			{
				return texture2D;
			}
		}
		// Resources paths carry no extension, so a trailing ".png" or ".jpg" is cut off. For
		// example, "head/12.png" (length 11) is looked up as "head/12". Paths of four characters
		// or fewer are compared whole.
		int length = path.Length;
		string text2 = path;
		if (length > 4)
		{
			text2 = path.Substring(length - 4, 4);
		}
		if (text2.Equals(".png") || text2.Equals(".jpg"))
		{
			path = path.Substring(0, length - 4);
		}
		// Any exception from Resources.Load is swallowed, so a missing or failing asset ends as a
		// null return.
		try
		{
			return Resources.Load<Texture2D>(path);
		}
		catch (Exception)
		{
		}
		return null;
	}

	/// <summary>
	/// Has two outcomes. On a local or resource hit, the callback fires at once with code 0 and the
	/// texture is also returned. Otherwise the download starts, null is returned, and the callback
	/// fires later from GetTextureCallbakc. The callback is invoked without a null check, so
	/// callers must supply one.
	/// </summary>
	public static Texture2D GetTexture(string imgname, string num, string url, object arg, GetImgCallBack callback)
	{
		Texture2D textureFromLocal = GameWWW.GetTextureFromLocal(imgname);
		if (textureFromLocal != null)
		{
			callback(0, num, textureFromLocal, arg);
			return textureFromLocal;
		}
		// The cache path matches the path GetTextureFromLocal checks, so once a download succeeds,
		// the next call for the same imgname is served from disk.
		string localPath = GameConfig.GameDataPath + imgname;
		// DownHeadImgArg carries the caller's arg, the cache path, the callback and the num tag
		// through DownLoad's single object argument.
		DownHeadImgArg downHeadImgArg = new DownHeadImgArg();
		downHeadImgArg.obj = arg;
		downHeadImgArg.localPath = localPath;
		downHeadImgArg.callback = callback;
		downHeadImgArg.num = num;
		GameWWW.DownLoad(url, null, downHeadImgArg, new DownLoadCallback(GameWWW.GetTextureCallbakc));
		return null;
	}

	/// <summary>
	/// On success the texture is re-encoded as PNG whatever format the server sent, written to the
	/// cache path, and reported with code 0. A null www, an error or a missing texture reports code
	/// 1 with a null texture.
	/// </summary>
	public static void GetTextureCallbakc(WWW www, object callbackArg)
	{
		DownHeadImgArg downHeadImgArg = (DownHeadImgArg)callbackArg;
		if (www != null && www.error == null && www.texture != null)
		{
			byte[] bytes = www.texture.EncodeToPNG();
			FileSDK.WriteFileData(downHeadImgArg.localPath, bytes);
			downHeadImgArg.callback(0, downHeadImgArg.num, www.texture, downHeadImgArg.obj);
		}
		else
		{
			downHeadImgArg.callback(1, downHeadImgArg.num, null, downHeadImgArg.obj);
		}
	}

	/// <summary>
	/// Follows GetTexture's flow, but accepts a null callback. It also removes the URL's entry from
	/// MapHeadUrl on a local hit, so a later GetHeadImg for that URL is not held back.
	/// </summary>
	public static Texture2D GetHeadTexture(string imgname, string num, string url, object arg, GetImgCallBack callback)
	{
		Texture2D textureFromLocal = GameWWW.GetTextureFromLocal(imgname);
		if (textureFromLocal != null)
		{
			GameWWW.MapHeadUrl.Remove(url);
			if (callback != null)
			{
				callback(0, num, textureFromLocal, arg);
			}
			return textureFromLocal;
		}
		string localPath = GameConfig.GameDataPath + imgname;
		DownHeadImgArg downHeadImgArg = new DownHeadImgArg();
		downHeadImgArg.obj = arg;
		downHeadImgArg.localPath = localPath;
		downHeadImgArg.callback = callback;
		downHeadImgArg.num = num;
		GameWWW.DownLoad(url, null, downHeadImgArg, new DownLoadCallback(GameWWW.GetHeadTextureCallbakc));
		return null;
	}

	/// <summary>
	/// Removes the finished URL from MapHeadUrl so the head can be requested again. A null www
	/// carries no URL, so the whole map is cleared instead.
	/// </summary>
	public static void GetHeadTextureCallbakc(WWW www, object callbackArg)
	{
		DownHeadImgArg downHeadImgArg = (DownHeadImgArg)callbackArg;
		if (www == null)
		{
			GameWWW.MapHeadUrl.Clear();
		}
		else
		{
			GameWWW.MapHeadUrl.Remove(www.url);
		}
		if (www != null && www.error == null && www.texture != null)
		{
			// Images whose width and height are both under 10 pixels count as failures: they are
			// not cached and are reported with code 1. An 8x8 image fails, while 8x64 is accepted
			// because one side reaches 10.
			if (www.texture.width >= 10 || www.texture.height >= 10)
			{
				byte[] bytes = www.texture.EncodeToPNG();
				FileSDK.WriteFileData(downHeadImgArg.localPath, bytes);
			}
			if (www.texture.width >= 10 || www.texture.height >= 10)
			{
				if (downHeadImgArg.callback != null)
				{
					downHeadImgArg.callback(0, downHeadImgArg.num, www.texture, downHeadImgArg.obj);
					return;
				}
			}
			else if (downHeadImgArg.callback != null)
			{
				downHeadImgArg.callback(1, downHeadImgArg.num, null, downHeadImgArg.obj);
			}
		}
		else if (downHeadImgArg.callback != null)
		{
			downHeadImgArg.callback(1, downHeadImgArg.num, null, downHeadImgArg.obj);
		}
	}

	/// <summary>
	/// Builds the download URL from URL_Imgdel with uid and pic_id, and caches the file as
	/// "uid_imgname" under HeadDataPath. For example, uid 42 and imgname "7" are stored at
	/// GameDataPath + HeadDataPath + "42_7".
	/// </summary>
	public static Texture2D GetHeadImg(string imgname, string num, int uid, GetImgCallBack callback)
	{
		string url = GameConfig.URL_Imgdel + "?uid=" + uid + "&pwdmd5=0&pic_id=" + imgname;
		imgname = uid + "_" + imgname;
		string imgname2 = GameConfig.HeadDataPath + imgname;
		// An entry means a download for this URL is already pending. The counter is raised and
		// null is returned, and this caller gets no callback of its own.
		if (GameWWW.MapHeadUrl.ContainsKey(url))
		{
			GameWWW.MapHeadUrl[url]++;
			return null;
		}
		GameWWW.MapHeadUrl.Add(url, 1);
		// The uid is passed as the callback's arg, so it comes back boxed as the obj parameter of
		// GetImgCallBack.
		return GameWWW.GetHeadTexture(imgname2, num, url, uid, callback);
	}

	private static void DownHeadImgFinish(WWW www, object callbackArg)
	{
		DownHeadImgArg downHeadImgArg = (DownHeadImgArg)callbackArg;
		if (www.error == null && www.texture != null)
		{
			byte[] bytes = www.texture.EncodeToPNG();
			FileSDK.WriteFileData(downHeadImgArg.localPath, bytes);
			downHeadImgArg.callback(0, downHeadImgArg.num, www.texture, downHeadImgArg.obj);
		}
		else
		{
			downHeadImgArg.callback(1, downHeadImgArg.num, null, downHeadImgArg.obj);
		}
	}

	/// <summary>
	/// Sends uid and pwdmd5 to URL_reUserHeadImg. The coroutine then adds the image and the pic_id
	/// field before posting.
	/// </summary>
	public static void ReUserHeadImg(int uid, string pwdmd5, Texture2D Texure, string ues_uid, UploadHeadCallback callback)
	{
		WWWForm form = new WWWForm();
		form.AddField("uid", uid);
		form.AddField("pwdmd5", pwdmd5);
		MessageLogic.instance.StartCoroutine_Auto(GameWWW.IEReUserHeadImgNew(GameConfig.URL_reUserHeadImg, form, Texure, ues_uid, callback));
	}

	private static IEnumerator IEReUserHeadImgNew(string url, WWWForm form, Texture2D Texure, string ues_uid, UploadHeadCallback callback)
	{
		// The texture is sent as PNG in the form field "pic" with file name "mypic" and MIME type
		// image/png.
		byte[] data = Texure.EncodeToPNG();
		form.AddBinaryData("pic", data, "mypic", "image/png");
		form.AddField("pic_id", ues_uid);
		WWW www = new WWW(url, form);
		yield return www;
		Debug.LogError(www.text);
		if (www.error == null)
		{
			try
			{
				Json_Uploadhad_New_tpye ret = JsonMapper.ToObject<Json_Uploadhad_New_tpye>(www.text.Trim());
				// Only status "0" caches the uploaded image locally, under the id the server
				// returned, so later head lookups by that id hit the disk.
				if (ret.status == "0")
				{
					string localPath = GameConfig.GameDataPath + GameConfig.HeadDataPath + ret.data.id;
					FileSDK.WriteFileData(localPath, Texure.EncodeToPNG());
				}
				// The callback gets the numeric status, the server's info text and the returned
				// id. A body that fails to parse, or a non-numeric status, jumps to the catch,
				// which hides UIFrmTips and skips the callback.
				if (callback != null)
				{
					callback(int.Parse(ret.status), ret.info, ret.data.id);
				}
			}
			catch (Exception)
			{
				UIManage.Self.GetFrm<UIFrmTips>().Hide();
			}
		}
		else
		{
			// A transport error reports code 1000 with empty strings. This branch calls the
			// callback without a null check.
			callback(1000, string.Empty, string.Empty);
		}
		yield break;
	}

	/// <summary>
	/// Uses the same endpoint as ReUserHeadImg but sends no pic_id. A successful reply also updates
	/// the local player's m_Coin3, and the callback's third argument is the returned jfen instead
	/// of an id.
	/// </summary>
	public static void UpLoadHeadNew(int uid, string pwdmd5, Texture2D Texure, UploadHeadCallback callback)
	{
		WWWForm form = new WWWForm();
		form.AddField("uid", uid);
		form.AddField("pwdmd5", pwdmd5);
		MessageLogic.instance.StartCoroutine_Auto(GameWWW.IEUploadPicNew(GameConfig.URL_reUserHeadImg, form, Texure, callback));
	}

	private static IEnumerator IEUploadPicNew(string url, WWWForm form, Texture2D Texure, UploadHeadCallback callback)
	{
		byte[] data = Texure.EncodeToPNG();
		form.AddBinaryData("pic", data, "mypic", "image/png");
		WWW www = new WWW(url, form);
		yield return www;
		if (www.error == null)
		{
			try
			{
				Json_Uploadhad_New_tpye ret = JsonMapper.ToObject<Json_Uploadhad_New_tpye>(www.text.Trim());
				if (ret.status == "0")
				{
					// The jfen value is parsed twice, once for the player field and once for the
					// info frame, so a non-numeric value throws here before the image is cached.
					Desk.Players[0].m_Coin3 = long.Parse(ret.data.jfen);
					UIManage.Self.GetFrm<UIFrmPlayerinfo>().Sm_meiliUpdate(long.Parse(ret.data.jfen));
					string localPath = GameConfig.GameDataPath + GameConfig.HeadDataPath + ret.data.id;
					FileSDK.WriteFileData(localPath, Texure.EncodeToPNG());
				}
				if (callback != null)
				{
					callback(int.Parse(ret.status), ret.info, ret.data.jfen);
				}
			}
			catch (Exception)
			{
				// On a parse failure the operation tip is shown, UIFrmTips is hidden, and the
				// callback is skipped.
				UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.operation, 0);
				UIManage.Self.GetFrm<UIFrmTips>().Hide();
			}
		}
		else
		{
			callback(1000, string.Empty, string.Empty);
		}
		yield break;
	}

	/// <summary>
	/// Posts to URL_UplpadHead, whose reply has the Json_UploadHead_Type shape (regInt, msg,
	/// picName) instead of the status/info/data shape.
	/// </summary>
	public static void UpLoadHead(int uid, string pwdmd5, Texture2D Texure, UploadHeadCallback callback)
	{
		WWWForm form = new WWWForm();
		form.AddField("uid", uid);
		form.AddField("pwdmd5", pwdmd5);
		MessageLogic.instance.StartCoroutine_Auto(GameWWW.IEUploadPic(GameConfig.URL_UplpadHead, form, Texure, callback));
	}

	private static IEnumerator IEUploadPic(string url, WWWForm form, Texture2D Texure, UploadHeadCallback callback)
	{
		byte[] data = Texure.EncodeToPNG();
		form.AddBinaryData("pic", data, "mypic", "image/png");
		WWW www = new WWW(url, form);
		yield return www;
		if (www.error == null)
		{
			// This parse has no try/catch. A malformed body throws inside the coroutine, and
			// neither the cache write nor the callback happens.
			Json_UploadHead_Type ret = JsonMapper.ToObject<Json_UploadHead_Type>(www.text.Trim());
			if (ret.regInt == 0)
			{
				string localPath = GameConfig.GameDataPath + GameConfig.HeadDataPath + ret.picName;
				FileSDK.WriteFileData(localPath, Texure.EncodeToPNG());
			}
			if (callback != null)
			{
				callback(ret.regInt, ret.msg, ret.picName);
			}
		}
		else
		{
			callback(1000, string.Empty, string.Empty);
		}
		yield break;
	}

	/// <summary>
	/// Uploads a sound clip through VelnetraWWW with a single attempt and a 6-second limit. utime
	/// is always sent as 1.
	/// </summary>
	public static void UpLoadFile(string url, int uid, string pwdmd5, byte[] data, ResultCallback callback)
	{
		WWWForm wwwform = new WWWForm();
		wwwform.AddField("uid", uid);
		wwwform.AddField("utime", 1);
		wwwform.AddField("pwdmd5", pwdmd5);
		// The sound bytes go in the field "sound" with file name "soundfile", and no MIME type is
		// given.
		wwwform.AddBinaryData("sound", data, "soundfile");
		MessageLogic.instance.StartCoroutine_Auto(GameWWW.VelnetraWWW(url, wwwform, 1, 6f, 0f, new GameWWW.VelnetraWWWCallBack(GameWWW.UpLoadFileCallBack), callback));
	}

	/// <summary>
	/// result is 0 only when VelnetraWWW got an error-free reply. Any other outcome reports 1 with
	/// an empty name to the ResultCallback passed in arg.
	/// </summary>
	private static void UpLoadFileCallBack(int result, float btime, float etime, float delaytime, WWW www, object arg)
	{
		// Parse exceptions are not caught here, so an unreadable success body throws inside
		// VelnetraWWW's callback and no ResultCallback runs.
		if (result == 0 && www.error == null)
		{
			Json_UploadFile_Type json_UploadFile_Type = JsonMapper.ToObject<Json_UploadFile_Type>(www.text.Trim());
			Debug.Log(json_UploadFile_Type.name);
			if (arg != null)
			{
				ResultCallback resultCallback = (ResultCallback)arg;
				if (resultCallback != null)
				{
					resultCallback(json_UploadFile_Type.regInt, json_UploadFile_Type.name);
				}
			}
		}
		else if (arg != null)
		{
			ResultCallback resultCallback2 = (ResultCallback)arg;
			if (resultCallback2 != null)
			{
				resultCallback2(1, string.Empty);
			}
		}
	}

	/// <summary>
	/// Sends one request with no retry. Success reports the parsed regInt and name. A transport
	/// error logs the error and reports 1000, calling the callback without a null check.
	/// </summary>
	private static IEnumerator IEUpLoadFile(string url, WWWForm form, ResultCallback callback)
	{
		WWW www = new WWW(url, form);
		yield return www;
		Debug.Log(www.text);
		if (www.error == null)
		{
			Json_UploadFile_Type ret = JsonMapper.ToObject<Json_UploadFile_Type>(www.text.Trim());
			Debug.Log(ret.name);
			if (callback != null)
			{
				callback(ret.regInt, ret.name);
			}
		}
		else
		{
			Debug.Log(www.error);
			callback(1000, string.Empty);
		}
		yield break;
	}

	/// <summary>
	/// Uses a field layout different from the player-based requests: arr0 is "2", arr4 is the
	/// numeric Application.platform, and arr7 repeats the uid. Caller-supplied uid, sp and pwdmd5
	/// are used instead of Desk.Players[0].
	/// </summary>
	public static void GetBagItem(int uid, string pwdmd5, int sp, object arg, ResultCallback callback)
	{
		string text = "2";
		string uRL_BuyItemNew = GameConfig.URL_BuyItemNew;
		WWWForm wwwform = new WWWForm();
		int time_Server = MessageLogic.Time_Server;
		// The signature input is the concatenation "2" + uid + sp + pwdmd5 + platform + server
		// time with no separators. For example, uid 42, sp 3, pwdmd5 "p", platform 8 and time 1000
		// give "2423p81000". The field values must match the values concatenated here.
		string value = MessageDate.JalrevexPwdMd5(text + uid.ToString() + sp.ToString() + pwdmd5 + ((int)Application.platform).ToString() + time_Server.ToString());
		wwwform.AddField("arr0", text);
		wwwform.AddField("arr1", uid);
		wwwform.AddField("arr2", sp);
		wwwform.AddField("arr3", pwdmd5);
		wwwform.AddField("arr4", (int)Application.platform);
		wwwform.AddField("arr5", time_Server);
		wwwform.AddField("arr6", value);
		wwwform.AddField("arr7", uid);
		// WWWArg bundles the caller's arg and callback so GetBagItemCallback can hand the result
		// back.
		WWWArg wwwarg = new WWWArg();
		wwwarg.arg = arg;
		wwwarg.callback = callback;
		GameWWW.DownLoad(uRL_BuyItemNew, wwwform, wwwarg, new DownLoadCallback(GameWWW.GetBagItemCallback));
	}

	/// <summary>
	/// Whatever the outcome, the caller's ResultCallback runs with RetInt and msg. A transport
	/// error, an empty body or a parse exception sets result to "1000" and msg to empty before it
	/// runs.
	/// </summary>
	private static void GetBagItemCallback(WWW www, object arg)
	{
		Json_GetBag_Type json_GetBag_Type = new Json_GetBag_Type();
		try
		{
			if (www.error == null && www.text != string.Empty)
			{
				Debug.Log(www.text);
				json_GetBag_Type = JsonMapper.ToObject<Json_GetBag_Type>(www.text);
				Debug.Log(json_GetBag_Type.ToString());
				// Only a zero RetInt changes the local player's bag. Other codes are only passed
				// back to the caller.
				if (json_GetBag_Type.RetInt == 0)
				{
					Desk.Players[0].Bag.DecodeItem(json_GetBag_Type);
				}
			}
			else
			{
				json_GetBag_Type.result = "1000";
				json_GetBag_Type.msg = string.Empty;
			}
		}
		catch (Exception)
		{
			json_GetBag_Type.result = "1000";
			json_GetBag_Type.msg = string.Empty;
		}
		// arg must be the WWWArg built by GetBagItem. The stored callback is cast to
		// ResultCallback, so another delegate type would throw here.
		WWWArg wwwarg = (WWWArg)arg;
		if (wwwarg.callback != null)
		{
			ResultCallback resultCallback = (ResultCallback)wwwarg.callback;
			if (resultCallback != null)
			{
				resultCallback(json_GetBag_Type.RetInt, json_GetBag_Type.msg);
			}
		}
	}

	/// <summary>
	/// Uses the shared signed layout: arr1–arr6 hold Uid, sp, pwdMd5, the constant 11, server time,
	/// and JalrevexPwdMd5 over those five values concatenated in that order. The feedback text goes
	/// in arr7.
	/// </summary>
	public static void GetSuggest(string url, string desc)
	{
		Player player = Desk.Players[0];
		WWWForm wwwform = new WWWForm();
		int time_Server = MessageLogic.Time_Server;
		int num = -1;
		num = 11;
		string value = MessageDate.JalrevexPwdMd5(player.Uid.ToString() + player.sp.ToString() + player.pwdMd5.ToString() + num.ToString() + time_Server.ToString());
		wwwform.AddField("arr1", player.Uid);
		wwwform.AddField("arr2", player.sp);
		wwwform.AddField("arr3", player.pwdMd5);
		wwwform.AddField("arr4", num);
		wwwform.AddField("arr5", time_Server);
		wwwform.AddField("arr6", value);
		wwwform.AddField("arr7", desc);
		GameWWW.DownLoad(url, wwwform, null, new DownLoadCallback(GameWWW.GetsuggestOk));
	}

	/// <summary>
	/// Reads only the reply's status through the DayTaskListNew type. Status "0" shows the feedback
	/// tip, and every other result is silent.
	/// </summary>
	private static void GetsuggestOk(WWW www, object callbackArg)
	{
		DayTaskListNew dayTaskListNew = new DayTaskListNew();
		try
		{
			if (www.error == null && www.text != string.Empty)
			{
				string text = www.text.Trim();
				dayTaskListNew = JsonMapper.ToObject<DayTaskListNew>(text);
				if (dayTaskListNew.status == "0")
				{
					UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.FangKui, 2225);
				}
			}
		}
		catch (Exception)
		{
			dayTaskListNew.status = "4";
		}
	}

	/// <summary>
	/// Sends the shared signed fields with the task kind in arr7, and for dayTak 1 also the game id
	/// and room index.
	/// </summary>
	public static void DayTaskOperNew(int dayTak, string task_id, int roomindex)
	{
		Player player = Desk.Players[0];
		WWWForm wwwform = new WWWForm();
		int time_Server = MessageLogic.Time_Server;
		int num = -1;
		num = 11;
		string value = MessageDate.JalrevexPwdMd5(player.Uid.ToString() + player.sp.ToString() + player.pwdMd5.ToString() + num.ToString() + time_Server.ToString());
		wwwform.AddField("arr1", player.Uid);
		wwwform.AddField("arr2", player.sp);
		wwwform.AddField("arr3", player.pwdMd5);
		wwwform.AddField("arr4", num);
		wwwform.AddField("arr5", time_Server);
		wwwform.AddField("arr6", value);
		wwwform.AddField("arr7", dayTak);
		if (dayTak == 1)
		{
			task_id = GameConfig.GameId.ToString();
		}
		// The request goes through DownLoadNew, so roomindex and dayTak reach getDayTaskNewjson
		// unchanged.
		if (dayTak == 1)
		{
			wwwform.AddField("arr8", GameConfig.GameId);
			wwwform.AddField("arr9", roomindex);
			GameWWW.DownLoadNew(GameConfig.URL_DaytaskNew, wwwform, null, roomindex, dayTak, new DownLoadCallbackNew(GameWWW.getDayTaskNewjson));
		}
	}

	/// <summary>
	/// Merges a day-task reply into DayTaskWWW.CurDayTaskNew. Failures of any kind leave the list
	/// unchanged.
	/// </summary>
	private static void getDayTaskNewjson(WWW www, object callbackArg, int roomindex, int dayTak)
	{
		DayTaskListNew dayTaskListNew = new DayTaskListNew();
		try
		{
			if (www.error == null && www.text != string.Empty)
			{
				int num = 0;
				dayTaskListNew = JsonMapper.ToObject<DayTaskListNew>(www.text);
				if (dayTaskListNew.status == "0")
				{
					// Only data[0].room_id is compared. If a stored task has that room, its
					// progress is reset to 0 and num becomes 1, which blocks the append loop
					// below. An empty data array skips this check.
					for (int i = 0; i < DayTaskWWW.CurDayTaskNew.Count; i++)
					{
						if (dayTaskListNew.data.Length > 0)
						{
							if (DayTaskWWW.CurDayTaskNew[i].room_id == dayTaskListNew.data[0].room_id)
							{
								DayTaskWWW.CurDayTaskNew[i].progress = 0;
								num++;
								break;
							}
						}
					}
					// When no stored task matched, every returned task is appended with progress
					// 0. For example, a list holding room "3" and a reply for room "5" with two
					// tasks grows by two entries.
					for (int j = 0; j < dayTaskListNew.data.Length; j++)
					{
						if (num == 0)
						{
							TaskItemNew taskItemNew = new TaskItemNew();
							// room_id comes from the roomindex argument, not from the reply, so
							// appended tasks are keyed by the room that made the request.
							taskItemNew.room_id = roomindex.ToString();
							taskItemNew.id = dayTaskListNew.data[j].id;
							taskItemNew.rule_id = dayTaskListNew.data[j].rule_id;
							taskItemNew.prize_desc = dayTaskListNew.data[j].prize_desc;
							taskItemNew.task_desc = dayTaskListNew.data[j].task_desc;
							taskItemNew.prize_type = dayTaskListNew.data[j].prize_type;
							taskItemNew.prize_num = dayTaskListNew.data[j].prize_num;
							taskItemNew.loop_count = dayTaskListNew.data[j].loop_count;
							taskItemNew.progress = 0;
							DayTaskWWW.CurDayTaskNew.Add(taskItemNew);
						}
					}
				}
			}
		}
		catch (Exception)
		{
			dayTaskListNew.status = "4";
		}
	}

	/// <summary>
	/// Logs and parses the reply but changes no state for any status.
	/// </summary>
	private static void OkDayTaskNewjson(WWW www, object callbackArg, int roomindex, int dayTak)
	{
		DayTaskListNew dayTaskListNew = new DayTaskListNew();
		try
		{
			if (www.error == null && www.text != string.Empty)
			{
				string text = www.text.Trim();
				Debug.LogError(text);
				dayTaskListNew = JsonMapper.ToObject<DayTaskListNew>(text);
				if (dayTaskListNew.status == "0")
				{
					return;
				}
			}
		}
		catch (Exception)
		{
			Debug.LogError("ret.status完成任务==>" + dayTaskListNew.status);
			dayTaskListNew.status = "4";
		}
	}

	/// <summary>
	/// Note the field order: arr9 carries num and arr10 carries type, which is the reverse of the
	/// parameter order.
	/// </summary>
	public static void Tool_sendNew(string u_id, int itme_id, int type, int num)
	{
		Player player = Desk.Players[0];
		WWWForm wwwform = new WWWForm();
		int time_Server = MessageLogic.Time_Server;
		int num2 = -1;
		num2 = 11;
		string value = MessageDate.JalrevexPwdMd5(player.Uid.ToString() + player.sp.ToString() + player.pwdMd5.ToString() + num2.ToString() + time_Server.ToString());
		wwwform.AddField("arr1", player.Uid);
		wwwform.AddField("arr2", player.sp);
		wwwform.AddField("arr3", player.pwdMd5);
		wwwform.AddField("arr4", num2);
		wwwform.AddField("arr5", time_Server);
		wwwform.AddField("arr6", value);
		wwwform.AddField("arr7", u_id);
		wwwform.AddField("arr8", itme_id);
		wwwform.AddField("arr9", num);
		wwwform.AddField("arr10", type);
		GameWWW.DownLoad(GameConfig.Url_tool_send, wwwform, null, new DownLoadCallback(GameWWW.Tool_sendNewJson));
	}

	/// <summary>
	/// The tip depends only on status. "0" shows GivingOK, and any other status shows GivingNo, not
	/// the server's info text.
	/// </summary>
	private static void Tool_sendNewJson(WWW www, object callbackArg)
	{
		tool_sendJson tool_sendJson = new tool_sendJson();
		try
		{
			if (www.error == null && www.text != string.Empty)
			{
				string text = www.text.Trim();
				tool_sendJson = JsonMapper.ToObject<tool_sendJson>(text);
				if (tool_sendJson.status == "0")
				{
					UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.GivingOK, 0);
				}
				else
				{
					UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.GivingNo, 0);
				}
			}
		}
		catch (Exception)
		{
			tool_sendJson.status = "4";
		}
	}

	/// <summary>
	/// The signed fields are followed by the record's autoid in arr7 and the item id in arr8.
	/// </summary>
	public static void Tool_reviceNew(string autoid, int itme_id)
	{
		Player player = Desk.Players[0];
		WWWForm wwwform = new WWWForm();
		int time_Server = MessageLogic.Time_Server;
		int num = -1;
		num = 11;
		string value = MessageDate.JalrevexPwdMd5(player.Uid.ToString() + player.sp.ToString() + player.pwdMd5.ToString() + num.ToString() + time_Server.ToString());
		wwwform.AddField("arr1", player.Uid);
		wwwform.AddField("arr2", player.sp);
		wwwform.AddField("arr3", player.pwdMd5);
		wwwform.AddField("arr4", num);
		wwwform.AddField("arr5", time_Server);
		wwwform.AddField("arr6", value);
		wwwform.AddField("arr7", autoid);
		wwwform.AddField("arr8", itme_id);
		GameWWW.DownLoad(GameConfig.Url_tool_revice, wwwform, null, new DownLoadCallback(GameWWW.Tool_reviceNewJson));
	}

	/// <summary>
	/// The reply reuses tool_sendJson. Status "0" shows ToreceiveOk, and any other status shows
	/// ToreceiveNo.
	/// </summary>
	private static void Tool_reviceNewJson(WWW www, object callbackArg)
	{
		tool_sendJson tool_sendJson = new tool_sendJson();
		try
		{
			if (www.error == null && www.text != string.Empty)
			{
				string text = www.text.Trim();
				Debug.LogError(text);
				tool_sendJson = JsonMapper.ToObject<tool_sendJson>(text);
				if (tool_sendJson.status == "0")
				{
					UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.ToreceiveOk, 0);
				}
				else
				{
					UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.ToreceiveNo, 0);
				}
			}
		}
		catch (Exception)
		{
			Debug.LogError("领取礼物ret.status" + tool_sendJson.status);
			tool_sendJson.status = "4";
		}
	}

	/// <summary>
	/// Posts to the shared URL_lbs_game_1_new endpoint with operation code 3 in arr0. The target
	/// uid goes in arr7, the record autoid in arr10 and the state in arr9.
	/// </summary>
	public static void Msg_friendsNew(string ues_uid, string autoid, int state)
	{
		Player player = Desk.Players[0];
		WWWForm wwwform = new WWWForm();
		int time_Server = MessageLogic.Time_Server;
		int num = -1;
		num = 11;
		string value = MessageDate.JalrevexPwdMd5(player.Uid.ToString() + player.sp.ToString() + player.pwdMd5.ToString() + num.ToString() + time_Server.ToString());
		wwwform.AddField("arr1", player.Uid);
		wwwform.AddField("arr2", player.sp);
		wwwform.AddField("arr3", player.pwdMd5);
		wwwform.AddField("arr4", num);
		wwwform.AddField("arr5", time_Server);
		wwwform.AddField("arr6", value);
		wwwform.AddField("arr0", 3);
		wwwform.AddField("arr7", ues_uid);
		wwwform.AddField("arr10", autoid);
		wwwform.AddField("arr9", state);
		GameWWW.DownLoad(GameConfig.URL_lbs_game_1_new, wwwform, null, new DownLoadCallback(GameWWW.Msg_friendsJsonNew));
	}

	/// <summary>
	/// Success calls ShowEmail(1) on CtrlTips and shows the Chaozuook tip. A non-zero status shows
	/// the server's own info text.
	/// </summary>
	private static void Msg_friendsJsonNew(WWW www, object callbackArg)
	{
		tool_sendJson tool_sendJson = new tool_sendJson();
		try
		{
			if (www.error == null && www.text != string.Empty)
			{
				string text = www.text.Trim();
				Debug.LogError(text);
				tool_sendJson = JsonMapper.ToObject<tool_sendJson>(text);
				if (tool_sendJson.status == "0")
				{
					UIManage.Self.GetFrm<CtrlTips>().ShowEmail(1);
					UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.Chaozuook, 0);
				}
				else
				{
					UIManage.Self.GetFrm<AllSuccesTips>().Show(tool_sendJson.info, 0);
				}
			}
		}
		catch (Exception)
		{
			Debug.LogError("赠送礼物ret.status" + tool_sendJson.status);
			tool_sendJson.status = "4";
		}
	}

	/// <summary>
	/// State goes in arr7 and autoid in arr8. The reply is parsed but drives no UI or state.
	/// </summary>
	public static void Tool_msgNew(string state, string autoid)
	{
		Player player = Desk.Players[0];
		WWWForm wwwform = new WWWForm();
		int time_Server = MessageLogic.Time_Server;
		int num = -1;
		num = 11;
		string value = MessageDate.JalrevexPwdMd5(player.Uid.ToString() + player.sp.ToString() + player.pwdMd5.ToString() + num.ToString() + time_Server.ToString());
		wwwform.AddField("arr1", player.Uid);
		wwwform.AddField("arr2", player.sp);
		wwwform.AddField("arr3", player.pwdMd5);
		wwwform.AddField("arr4", num);
		wwwform.AddField("arr5", time_Server);
		wwwform.AddField("arr6", value);
		wwwform.AddField("arr7", state);
		wwwform.AddField("arr8", autoid);
		GameWWW.DownLoad(GameConfig.Url_tool_msg, wwwform, null, new DownLoadCallback(GameWWW.Tool_msgNewJson));
	}

	private static void Tool_msgNewJson(WWW www, object callbackArg)
	{
		tool_sendJson tool_sendJson = new tool_sendJson();
		try
		{
			if (www.error == null && www.text != string.Empty)
			{
				string text = www.text.Trim();
				tool_sendJson = JsonMapper.ToObject<tool_sendJson>(text);
			}
		}
		catch (Exception)
		{
			Debug.LogError("赠送礼物ret.status" + tool_sendJson.status);
			tool_sendJson.status = "4";
		}
	}

	/// <summary>
	/// state chooses both the extra fields and the handler. 0 adds nothing and goes to Getlointext.
	/// 1 and 2 add arr7 (2 also adds arr8 = 1) and go to GetSignin_reward. 3 adds arr7 plus GameiD,
	/// Money and Password in arr8–arr10 and goes to GetBankfunding. 5 goes to GetBankRecharge, and
	/// 6 to GetBankRecord.
	/// </summary>
	public static void GetLoginReward(string url, int state, string GameiD, string Money, string Password)
	{
		Player player = Desk.Players[0];
		WWWForm wwwform = new WWWForm();
		int time_Server = MessageLogic.Time_Server;
		int num = -1;
		num = 11;
		string value = MessageDate.JalrevexPwdMd5(player.Uid.ToString() + player.sp.ToString() + player.pwdMd5.ToString() + num.ToString() + time_Server.ToString());
		wwwform.AddField("arr1", player.Uid);
		wwwform.AddField("arr2", player.sp);
		wwwform.AddField("arr3", player.pwdMd5);
		wwwform.AddField("arr4", num);
		wwwform.AddField("arr5", time_Server);
		wwwform.AddField("arr6", value);
		if (state != 0)
		{
			wwwform.AddField("arr7", state);
			if (state == 2)
			{
				wwwform.AddField("arr8", 1);
			}
		}
		if (state == 3)
		{
			wwwform.AddField("arr8", GameiD);
			wwwform.AddField("arr9", Money);
			wwwform.AddField("arr10", Password);
		}
		if (state == 0)
		{
			GameWWW.DownLoad(url, wwwform, null, new DownLoadCallback(GameWWW.Getlointext));
		}
		else if (state == 1 || state == 2)
		{
			GameWWW.DownLoad(url, wwwform, null, new DownLoadCallback(GameWWW.GetSignin_reward));
		}
		else if (state == 3)
		{
			GameWWW.DownLoad(url, wwwform, null, new DownLoadCallback(GameWWW.GetBankfunding));
		}
		else if (state == 5)
		{
			GameWWW.DownLoad(url, wwwform, null, new DownLoadCallback(GameWWW.GetBankRecharge));
		}
		else if (state == 6)
		{
			GameWWW.DownLoad(url, wwwform, null, new DownLoadCallback(GameWWW.GetBankRecord));
		}
	}

	/// <summary>
	/// On status "0" the whole parsed reply goes to UIFrmLoginPrize.ShowPrize_Show. Other results
	/// are silent.
	/// </summary>
	private static void Getlointext(WWW www, object callbackArg)
	{
		Json_GetLogin_Reward json_GetLogin_Reward = new Json_GetLogin_Reward();
		try
		{
			if (www.error == null && www.text != string.Empty)
			{
				string text = www.text.Trim();
				json_GetLogin_Reward = JsonMapper.ToObject<Json_GetLogin_Reward>(text);
				if (json_GetLogin_Reward.status == "0")
				{
					UIManage.Self.GetFrm<UIFrmLoginPrize>().ShowPrize_Show(json_GetLogin_Reward);
				}
			}
		}
		catch (Exception)
		{
			json_GetLogin_Reward.status = "4";
		}
	}

	/// <summary>
	/// Keeps one entry at Room.signin_reward[0]. The first reply creates it without reading reward
	/// or showing coins. Later replies update it, store reward, and open UIFrmGetCoin with that
	/// amount.
	/// </summary>
	public static void GetSignin_reward(WWW www, object callbackArg)
	{
		Json_Signin_reward json_Signin_reward = new Json_Signin_reward();
		Day_signin_reward day_signin_reward = new Day_signin_reward();
		try
		{
			if (www.error == null && www.text != string.Empty)
			{
				string text = www.text.Trim();
				json_Signin_reward = JsonMapper.ToObject<Json_Signin_reward>(text);
				if (json_Signin_reward.status == "0")
				{
					if (Room.signin_reward.Count == 0)
					{
						// Empty strings leave the field unchanged. For example, continue_day "4"
						// becomes 4, while "" keeps the earlier value.
						if (json_Signin_reward.data.month_day.Length > 0)
						{
							day_signin_reward.month_day = json_Signin_reward.data.month_day;
						}
						if (json_Signin_reward.data.continue_day.Length > 0)
						{
							day_signin_reward.continue_day = int.Parse(json_Signin_reward.data.continue_day);
						}
						if (json_Signin_reward.data.month_day_len.Length > 0)
						{
							day_signin_reward.month_day_len = int.Parse(json_Signin_reward.data.month_day_len);
						}
						Room.signin_reward.Add(day_signin_reward);
					}
					else
					{
						if (json_Signin_reward.data.month_day.Length > 0)
						{
							Room.signin_reward[0].month_day = json_Signin_reward.data.month_day;
						}
						if (json_Signin_reward.data.continue_day.Length > 0)
						{
							Room.signin_reward[0].continue_day = int.Parse(json_Signin_reward.data.continue_day);
						}
						if (json_Signin_reward.data.month_day_len.Length > 0)
						{
							Room.signin_reward[0].month_day_len = int.Parse(json_Signin_reward.data.month_day_len);
						}
						// reward is parsed with no length check. An empty or non-numeric value
						// throws into the catch after the fields above were already updated, so no
						// coin frame appears.
						Room.signin_reward[0].reward = int.Parse(json_Signin_reward.data.reward);
						UIManage.Self.GetFrm<UIFrmGetCoin>().Show((long)int.Parse(json_Signin_reward.data.reward));
					}
				}
			}
		}
		catch (Exception)
		{
			Debug.LogError("ret.status" + json_Signin_reward.status);
			json_Signin_reward.status = "4";
		}
	}

	/// <summary>
	/// Has no try/catch, so a malformed body throws inside the download coroutine. The body is
	/// parsed twice: first for status and info, then on success as Json_GetBank_funding1 to read
	/// data[0].after_coin.
	/// </summary>
	private static void GetBankfunding(WWW www, object callbackArg)
	{
		Json_GetBank_funding json_GetBank_funding = new Json_GetBank_funding();
		if (www.error == null && www.text != string.Empty)
		{
			string text = www.text.Trim();
			json_GetBank_funding = JsonMapper.ToObject<Json_GetBank_funding>(text);
			if (json_GetBank_funding.status == "0")
			{
				Json_GetBank_funding1 json_GetBank_funding2 = JsonMapper.ToObject<Json_GetBank_funding1>(text);
				UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.FundingOk, 0);
				// The bank balance m_Coin2 is set from after_coin before the bank frame is
				// reshown, so the frame displays the new value.
				Desk.Players[0].m_Coin2 = long.Parse(json_GetBank_funding2.data[0].after_coin);
				UIManage.Self.GetFrm<UIFrmBank>().Show();
			}
			else
			{
				UIManage.Self.GetFrm<AllSuccesTips>().Show(json_GetBank_funding.info, 0);
			}
		}
	}

	/// <summary>
	/// Sends only the shared signed fields to the gift list URL.
	/// </summary>
	public static void GiftoperNew()
	{
		Player player = Desk.Players[0];
		string uRL_Tool_gift_list = GameConfig.URL_Tool_gift_list;
		WWWForm wwwform = new WWWForm();
		int time_Server = MessageLogic.Time_Server;
		int num = -1;
		num = 11;
		string value = MessageDate.JalrevexPwdMd5(player.Uid.ToString() + player.sp.ToString() + player.pwdMd5.ToString() + num.ToString() + time_Server.ToString());
		wwwform.AddField("arr1", player.Uid);
		wwwform.AddField("arr2", player.sp);
		wwwform.AddField("arr3", player.pwdMd5);
		wwwform.AddField("arr4", num);
		wwwform.AddField("arr5", time_Server);
		wwwform.AddField("arr6", value);
		GameWWW.DownLoad(uRL_Tool_gift_list, wwwform, null, new DownLoadCallback(GameWWW.ResolveJsongiftNew));
	}

	/// <summary>
	/// Replaces the stored gift reply with the new one and rebuilds ListgiftinfoNew from it. Gifts
	/// already marked read keep readstate "1" when their autoid appears again.
	/// </summary>
	private static void ResolveJsongiftNew(WWW www, object callbackArg)
	{
		try
		{
			if (www.error == null && www.text != string.Empty)
			{
				Gift_new gift_new = JsonMapper.ToObject<Gift_new>(www.text);
				if (gift_new.status == "0")
				{
					GiftList_New.Gift_new.Clear();
					GiftList_New.Gift_new.Add(gift_new);
					// This step must run before ListgiftinfoNew is cleared, because the old list
					// is the only record of what was read. For example, old autoid "9" marked "1"
					// turns a new "9" entry into "1", and gifts missing from the reply are
					// dropped.
					for (int i = 0; i < GiftList_New.ListgiftinfoNew.Count; i++)
					{
						if (GiftList_New.ListgiftinfoNew[i].readstate == "1")
						{
							for (int j = 0; j < GiftList_New.Gift_new[0].data.Length; j++)
							{
								if (GiftList_New.ListgiftinfoNew[i].autoid == GiftList_New.Gift_new[0].data[j].autoid)
								{
									GiftList_New.Gift_new[0].data[j].readstate = "1";
								}
							}
						}
					}
					GiftList_New.ListgiftinfoNew.Clear();
					for (int k = 0; k < GiftList_New.Gift_new[0].data.Length; k++)
					{
						GiftList_New.ListgiftinfoNew.Add(GiftList_New.Gift_new[0].data[k]);
					}
				}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Bank and recharge records are passed straight to the bank frame in the VelnetraWWW callback
	/// shape, with result 0 and the current time.
	/// </summary>
	private static void GetBankRecord(WWW www, object callbackArg)
	{
		UIManage.Self.GetFrm<UIFrmBank>().JiluShow(0, 0f, Time.time, 0f, www, null);
	}

	private static void GetBankRecharge(WWW www, object callbackArg)
	{
		UIManage.Self.GetFrm<UIFrmBank>().ChongJiluShow(0, 0f, Time.time, 0f, www, null);
	}

	/// <summary>
	/// Uses the same layout as GetBagItem but with arr0 "3". The prize type goes in arr7, the day
	/// count in arr8, and a fixed 1 in arr9.
	/// </summary>
	public static void GetPrize(int uid, string pwdmd5, int sp, int prizetype, int daynum, object arg, GetPrizeCallback callback)
	{
		string text = "3";
		string uRL_PrizeInfo = GameConfig.URL_PrizeInfo;
		WWWForm wwwform = new WWWForm();
		int time_Server = MessageLogic.Time_Server;
		string value = MessageDate.JalrevexPwdMd5(text + uid.ToString() + sp.ToString() + pwdmd5 + ((int)Application.platform).ToString() + time_Server.ToString());
		wwwform.AddField("arr0", text);
		wwwform.AddField("arr1", uid);
		wwwform.AddField("arr2", sp);
		wwwform.AddField("arr3", pwdmd5);
		wwwform.AddField("arr4", (int)Application.platform);
		wwwform.AddField("arr5", time_Server);
		wwwform.AddField("arr6", value);
		wwwform.AddField("arr7", prizetype);
		wwwform.AddField("arr8", daynum);
		wwwform.AddField("arr9", 1);
		WWWArg wwwarg = new WWWArg();
		wwwarg.arg = arg;
		wwwarg.callback = callback;
		GameWWW.DownLoad(uRL_PrizeInfo, wwwform, wwwarg, new DownLoadCallback(GameWWW.VipCallback));
	}

	private static void VipCallback(WWW www, object arg)
	{
		Json_GetPrize_Type json_GetPrize_Type = new Json_GetPrize_Type();
		try
		{
			if (www.error == null && www.text != string.Empty)
			{
				string text = www.text.Trim();
				json_GetPrize_Type = JsonMapper.ToObject<Json_GetPrize_Type>(text);
				// When retint is 0, the arr7 echoed by the server selects the effect. 1 uses up
				// one VIP prize, 2 stores arr8 in KingHuKG and uses up one Kinghu count, and both
				// counts stop at 0. 3 loads login-prize details.
				if (json_GetPrize_Type.retint == 0)
				{
					int num = int.Parse(json_GetPrize_Type.arr7);
					int num2 = int.Parse(json_GetPrize_Type.arr8);
					if (num == 1)
					{
						if (Desk.Players[0].VipPrizeCount > 0)
						{
							Desk.Players[0].VipPrizeCount--;
						}
					}
					else if (num == 2)
					{
						Desk.Players[0].KingHuKG = num2;
						if (Desk.Players[0].Kinghucount > 0)
						{
							Desk.Players[0].Kinghucount--;
						}
					}
					else if (num == 3)
					{
						// If this second parse throws, the object stays null, the arr10 check
						// below throws too, and the outer catch turns the result into "1000".
						Json_GetPrize_LoginPrize json_GetPrize_LoginPrize = null;
						try
						{
							json_GetPrize_LoginPrize = JsonMapper.ToObject<Json_GetPrize_LoginPrize>(text);
						}
						catch (Exception)
						{
						}
						// A login prize is shown only when arr10 is present and result is "0".
						// Otherwise the login ads are shown instead.
						if (json_GetPrize_LoginPrize.arr10 != null && json_GetPrize_LoginPrize.result == "0")
						{
							UIManage.Self.ShowLoginPrize(int.Parse(json_GetPrize_LoginPrize.arr8), json_GetPrize_LoginPrize.arr9, json_GetPrize_LoginPrize.arr10);
						}
						else
						{
							UIManage.Self.ShowLoginAds();
						}
					}
				}
			}
			else
			{
				Debug.LogError(www.error);
				json_GetPrize_Type.result = "1000";
				json_GetPrize_Type.msg = string.Empty;
			}
		}
		catch (Exception)
		{
			json_GetPrize_Type.result = "1000";
			json_GetPrize_Type.msg = string.Empty;
		}
		// The caller's callback runs after either outcome, but only when arr8 is not the empty
		// string. arr7 and arr8 are parsed here outside any try, so they must be numeric at this
		// point.
		WWWArg wwwarg = (WWWArg)arg;
		if (wwwarg.callback != null)
		{
			GetPrizeCallback getPrizeCallback = (GetPrizeCallback)wwwarg.callback;
			if (getPrizeCallback != null && json_GetPrize_Type.arr8 != string.Empty)
			{
				getPrizeCallback(json_GetPrize_Type.retint, json_GetPrize_Type.msg, int.Parse(json_GetPrize_Type.arr7), int.Parse(json_GetPrize_Type.arr8));
			}
		}
	}

	/// <summary>
	/// On status "0", dataStore.json is replaced by the single parsed friend list. Parse failures
	/// are only logged.
	/// </summary>
	private static void Msg_JsonNew(WWW www, object callbackArg)
	{
		try
		{
			if (www.error == null && www.text != string.Empty)
			{
				Debug.LogError(www.text);
				MyFriendJson_New myFriendJson_New = JsonMapper.ToObject<MyFriendJson_New>(www.text.Trim());
				if (myFriendJson_New.status == "0")
				{
					dataStore.json.Clear();
					dataStore.json.Add(myFriendJson_New);
				}
			}
		}
		catch (Exception)
		{
			Debug.LogError("好友列表");
		}
	}

	/// <summary>
	/// Posts to URL_lbs_game_1_new with operation code 8 in arr0 and 1 in arr9. The reply goes to
	/// Money_new_lekaJson.
	/// </summary>
	public static void Money_new_leka()
	{
		Player player = Desk.Players[0];
		string uRL_lbs_game_1_new = GameConfig.URL_lbs_game_1_new;
		WWWForm wwwform = new WWWForm();
		int time_Server = MessageLogic.Time_Server;
		int num = -1;
		num = 11;
		string value = MessageDate.JalrevexPwdMd5(player.Uid.ToString() + player.sp.ToString() + player.pwdMd5.ToString() + num.ToString() + time_Server.ToString());
		wwwform.AddField("arr1", player.Uid);
		wwwform.AddField("arr2", player.sp);
		wwwform.AddField("arr3", player.pwdMd5);
		wwwform.AddField("arr4", num);
		wwwform.AddField("arr5", time_Server);
		wwwform.AddField("arr6", value);
		wwwform.AddField("arr0", 8);
		wwwform.AddField("arr9", 1);
		GameWWW.DownLoad(uRL_lbs_game_1_new, wwwform, null, new DownLoadCallback(GameWWW.Money_new_lekaJson));
	}

	/// <summary>
	/// On status "0" the parsed reply becomes the only element of dataStore.leka_json. Any failure
	/// leaves the list untouched.
	/// </summary>
	private static void Money_new_lekaJson(WWW www, object callbackArg)
	{
		try
		{
			if (www.error == null && www.text != string.Empty)
			{
				Money_leka_Json money_leka_Json = JsonMapper.ToObject<Money_leka_Json>(www.text.Trim());
				if (money_leka_Json.status == "0")
				{
					dataStore.leka_json.Clear();
					dataStore.leka_json.Add(money_leka_Json);
				}
			}
		}
		catch (Exception)
		{
		}
	}

	public static void Getlbs_game_1_new(int arr0, string Ues_uid, int arr9, int state)
	{
		Player player = Desk.Players[0];
		string uRL_lbs_game_1_new = GameConfig.URL_lbs_game_1_new;
		WWWForm wwwform = new WWWForm();
		int time_Server = MessageLogic.Time_Server;
		int num = -1;
		num = 11;
		string value = MessageDate.JalrevexPwdMd5(player.Uid.ToString() + player.sp.ToString() + player.pwdMd5.ToString() + num.ToString() + time_Server.ToString());
		wwwform.AddField("arr1", player.Uid);
		wwwform.AddField("arr2", player.sp);
		wwwform.AddField("arr3", player.pwdMd5);
		wwwform.AddField("arr4", num);
		wwwform.AddField("arr5", time_Server);
		wwwform.AddField("arr6", value);
		// Code 1 requests the friend list for GameConfig.GameId into dataStore.json. Code 2 sends
		// Ues_uid in arr7, and its reply only shows a tip.
		if (arr0 == 1)
		{
			wwwform.AddField("arr0", arr0);
			wwwform.AddField("arr8", GameConfig.GameId);
			GameWWW.DownLoad(uRL_lbs_game_1_new, wwwform, null, new DownLoadCallback(GameWWW.lbs_game_1_newJsonNew));
		}
		else if (arr0 == 2)
		{
			wwwform.AddField("arr0", arr0);
			wwwform.AddField("arr7", Ues_uid);
			GameWWW.DownLoad(uRL_lbs_game_1_new, wwwform, null, new DownLoadCallback(GameWWW.Ues_uidJsonNew));
		}
		else if (arr0 == 3)
		{
			wwwform.AddField("arr0", arr0);
			wwwform.AddField("arr7", Ues_uid);
			wwwform.AddField("arr10", Ues_uid);
			wwwform.AddField("arr9", state);
		}
		else if (arr0 == 4)
		{
			wwwform.AddField("arr0", arr0);
			wwwform.AddField("arr7", Ues_uid);
			wwwform.AddField("arr10", Ues_uid);
			wwwform.AddField("arr9", state);
		}
		else if (arr0 == 5)
		{
			wwwform.AddField("arr0", arr0);
			wwwform.AddField("arr7", Ues_uid);
		}
	}

	private static void lbs_game_1_newJsonNew(WWW www, object callbackArg)
	{
		try
		{
			if (www.error == null && www.text != string.Empty)
			{
				string text = www.text.Trim();
				MyFriendJson_New myFriendJson_New = JsonMapper.ToObject<MyFriendJson_New>(text);
				if (myFriendJson_New.status == "0")
				{
					dataStore.json.Clear();
					dataStore.json.Add(myFriendJson_New);
				}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Reuses the Gift_new type only to read status and info. Status "0" shows UersAgreedto, and
	/// any other status shows the server's text.
	/// </summary>
	private static void Ues_uidJsonNew(WWW www, object callbackArg)
	{
		try
		{
			if (www.error == null && www.text != string.Empty)
			{
				string text = www.text.Trim();
				Gift_new gift_new = JsonMapper.ToObject<Gift_new>(text);
				if (gift_new.status == "0")
				{
					UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.UersAgreedto, 0);
				}
				else
				{
					UIManage.Self.GetFrm<AllSuccesTips>().Show(gift_new.info, 0);
				}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Posts uid, pwdmd5 and pic_id as plain fields with no signature. The logged query string
	/// shows "***" in place of pwdmd5.
	/// </summary>
	public static void setHeadImgsMo(string pic_id)
	{
		Player player = Desk.Players[0];
		string uRL_setHeadImgsMo = GameConfig.URL_setHeadImgsMo;
		WWWForm wwwform = new WWWForm();
		int time_Server = MessageLogic.Time_Server;
		wwwform.AddField("uid", player.Uid);
		wwwform.AddField("pwdmd5", player.pwdMd5);
		wwwform.AddField("pic_id", pic_id);
		Debug.LogError(string.Concat(new object[]
		{
			uRL_setHeadImgsMo,
			"?uid=",
			player.Uid,
			"&pwdmd5=",
			"***",
			"&pic_id=",
			pic_id
		}));
		GameWWW.DownLoad(uRL_setHeadImgsMo, wwwform, null, new DownLoadCallback(GameWWW.setHeadImgsMoJson));
	}

	private static void setHeadImgsMoJson(WWW www, object callbackArg)
	{
		try
		{
			Debug.Log(www.url);
			if (www.error == null && www.text != string.Empty)
			{
				ImgHeadJson imgHeadJson = JsonMapper.ToObject<ImgHeadJson>(www.text.Trim());
				// Any reply that parses clears dataStore.ImgItem before the branch. On success the
				// album is refreshed from info; on failure it is hidden and the info text is
				// shown.
				dataStore.ImgItem.Clear();
				if (imgHeadJson.status == "0")
				{
					UIManage.Self.GetFrm<UIFrmImgPhotoalbum>().UpdateImg(imgHeadJson.info);
				}
				else
				{
					UIManage.Self.GetFrm<UIFrmImgPhotoalbum>().Hide();
					UIManage.Self.GetFrm<AllSuccesTips>().Show(imgHeadJson.info, 0);
				}
			}
		}
		catch (Exception)
		{
		}
	}

	public static void getHeadImgDir(string pic_id)
	{
		Player player = Desk.Players[0];
		string uRL_getHeadImgDir = GameConfig.URl_getHeadImgDir;
		WWWForm wwwform = new WWWForm();
		int time_Server = MessageLogic.Time_Server;
		wwwform.AddField("uid", player.Uid);
		wwwform.AddField("pwdmd5", player.pwdMd5);
		wwwform.AddField("pic_id", pic_id);
		// The pic id is stored before the request so HeadImgDirJson knows which album entry to
		// drop. A non-numeric pic_id throws here and nothing is sent, and a second call before the
		// reply overwrites the stored id.
		GameWWW.imgOKdel = int.Parse(pic_id);
		GameWWW.DownLoad(uRL_getHeadImgDir, wwwform, null, new DownLoadCallback(GameWWW.HeadImgDirJson));
	}

	private static void HeadImgDirJson(WWW www, object callbackArg)
	{
		try
		{
			if (www.error == null && www.text != string.Empty)
			{
				delHeadImgs delHeadImgs = JsonMapper.ToObject<delHeadImgs>(www.text.Trim());
				// Success removes album entries whose id equals imgOKdel, refreshes the album, and
				// sets m_Coin3 from the returned jfen in both the player and the info frame.
				if (delHeadImgs.status == "0")
				{
					for (int i = 0; i < dataStore.ImgItem.Count; i++)
					{
						if (dataStore.ImgItem[i].id == GameWWW.imgOKdel.ToString())
						{
							dataStore.ImgItem.Remove(dataStore.ImgItem[i]);
						}
					}
					UIManage.Self.GetFrm<UIFrmImgPhotoalbum>().UpdateImg(delHeadImgs.info);
					Desk.Players[0].m_Coin3 = long.Parse(delHeadImgs.data.jfen);
					UIManage.Self.GetFrm<UIFrmPlayerinfo>().Sm_meiliUpdate(long.Parse(delHeadImgs.data.jfen));
				}
				else
				{
					UIManage.Self.GetFrm<UIFrmImgPhotoalbum>().Hide();
					UIManage.Self.GetFrm<AllSuccesTips>().Show(delHeadImgs.info, 0);
					UIManage.Self.GetFrm<UIFrmTips>().Hide();
				}
			}
		}
		catch (Exception)
		{
			// On an exception the method returns early and imgOKdel keeps its value. Every other
			// path resets it to -1.
			return;
		}
		GameWWW.imgOKdel = -1;
	}

	/// <summary>
	/// state 0 asks for the local player's own images with credentials and goes to ImgHeadJson. Any
	/// other state asks for the given uid without credentials and goes to ImgHeadUesJson. Both send
	/// type 1.
	/// </summary>
	public static void GetImgHead(Player p, int state, string uid)
	{
		string uRL_getHeadImgs_new = GameConfig.URL_getHeadImgs_new;
		WWWForm wwwform = new WWWForm();
		int time_Server = MessageLogic.Time_Server;
		if (state == 0)
		{
			wwwform.AddField("uid", p.Uid);
			wwwform.AddField("pwdmd5", p.pwdMd5);
			wwwform.AddField("type", 1);
			GameWWW.DownLoad(uRL_getHeadImgs_new, wwwform, null, new DownLoadCallback(GameWWW.ImgHeadJson));
		}
		else
		{
			wwwform.AddField("uid", uid);
			wwwform.AddField("type", 1);
			GameWWW.DownLoad(uRL_getHeadImgs_new, wwwform, null, new DownLoadCallback(GameWWW.ImgHeadUesJson));
		}
	}

	private static void ImgHeadJson(WWW www, object callbackArg)
	{
		try
		{
			// The list is cleared before the response is checked, so a failed request leaves the
			// local album empty.
			dataStore.ImgItem.Clear();
			if (www.error == null && www.text != string.Empty)
			{
				ImgHeadJson imgHeadJson = JsonMapper.ToObject<ImgHeadJson>(www.text);
				if (imgHeadJson.status == "0" && imgHeadJson.data.Count > 0)
				{
					for (int i = 0; i < imgHeadJson.data.Count; i++)
					{
						// An entry of type "1" becomes the local player's current head. Its id is
						// stored numerically in TouX and as a string in Newhead, so a non-numeric
						// id throws and ends the fill early.
						if (imgHeadJson.data[i].type == "1")
						{
							Player player = Desk.Players[0];
							player.TouX = int.Parse(imgHeadJson.data[i].id);
							player.Newhead = imgHeadJson.data[i].id;
						}
						dataStore.ImgItem.Add(imgHeadJson.data[i]);
					}
				}
			}
		}
		catch (Exception)
		{
		}
	}

	private static void ImgHeadUesJson(WWW www, object callbackArg)
	{
		try
		{
			if (www.error == null && www.text != string.Empty)
			{
				ImgHeadJson imgHeadJson = JsonMapper.ToObject<ImgHeadJson>(www.text.Trim());
				// Unlike the local album, the other-user list is cleared only on status "0", so
				// failures keep the previous list.
				if (imgHeadJson.status == "0")
				{
					dataStore.ImgUesItem.Clear();
					if (imgHeadJson.data.Count > 0)
					{
						for (int i = 0; i < imgHeadJson.data.Count; i++)
						{
							dataStore.ImgUesItem.Add(imgHeadJson.data[i]);
						}
					}
				}
			}
		}
		catch (Exception)
		{
		}
	}

	public static void SigninXml()
	{
		string uRl_signin_new = GameConfig.URl_signin_new;
		GameWWW.DownLoad(uRl_signin_new, null, null, new DownLoadCallback(GameWWW.signinxml));
	}

	/// <summary>
	/// Reads XML under a root element. Each child of "rule" fills Room.sign.rule by position from
	/// its "str" attribute. Each child of "reward" fills day, reward and rewardtype from its "day",
	/// "coin" and "type" attributes, so seven reward children write indices 0 to 6.
	/// </summary>
	private static void signinxml(WWW www, object callbackArg)
	{
		try
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.LoadXml(www.text);
			XmlNode xmlNode = xmlDocument.SelectSingleNode("//root");
			XmlNodeList childNodes = xmlNode.ChildNodes;
			for (int i = 0; i < childNodes.Count; i++)
			{
				if (childNodes[i].Name == "rule")
				{
					XmlNodeList childNodes2 = childNodes[i].ChildNodes;
					for (int j = 0; j < childNodes2.Count; j++)
					{
						Room.sign.rule[j] = childNodes2[j].Attributes["str"].Value;
					}
				}
				if (childNodes[i].Name == "reward")
				{
					XmlNodeList childNodes3 = childNodes[i].ChildNodes;
					for (int k = 0; k < childNodes3.Count; k++)
					{
						Room.sign.day[k] = childNodes3[k].Attributes["day"].Value;
						Room.sign.reward[k] = childNodes3[k].Attributes["coin"].Value;
						Room.sign.rewardtype[k] = childNodes3[k].Attributes["type"].Value;
					}
				}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Posts to URL_lbs_game_1_new with operation code 6 in arr0, the uid to look up in arr7, and
	/// GameConfig.GameId in arr8.
	/// </summary>
	public static void GetUesinfo(string uid)
	{
		Player player = Desk.Players[0];
		string uRL_lbs_game_1_new = GameConfig.URL_lbs_game_1_new;
		WWWForm wwwform = new WWWForm();
		int time_Server = MessageLogic.Time_Server;
		int num = -1;
		num = 11;
		string value = MessageDate.JalrevexPwdMd5(player.Uid.ToString() + player.sp.ToString() + player.pwdMd5.ToString() + num.ToString() + time_Server.ToString());
		wwwform.AddField("arr1", player.Uid);
		wwwform.AddField("arr2", player.sp);
		wwwform.AddField("arr3", player.pwdMd5);
		wwwform.AddField("arr4", num);
		wwwform.AddField("arr5", time_Server);
		wwwform.AddField("arr6", value);
		wwwform.AddField("arr0", 6);
		wwwform.AddField("arr7", uid);
		wwwform.AddField("arr8", GameConfig.GameId);
		GameWWW.DownLoad(uRL_lbs_game_1_new, wwwform, null, new DownLoadCallback(GameWWW.UesinfoJson));
	}

	private static void UesinfoJson(WWW www, object callbackArg)
	{
		try
		{
			if (www.error == null && www.text != string.Empty)
			{
				GetuersInfo_json getuersInfo_json = JsonMapper.ToObject<GetuersInfo_json>(www.text.Trim());
				if (getuersInfo_json.status == "0")
				{
					// Room.UesJson.Clear runs on the previous object before parsing. If any field
					// below fails to parse, the catch leaves that cleared object in place instead
					// of a new one.
					Room.UesJson.Clear();
					Player player = new Player();
					player.m_Uid = int.Parse(getuersInfo_json.data.uid);
					player.Usex = byte.Parse(getuersInfo_json.data.sex);
					player.Nick = getuersInfo_json.data.nick;
					player.Userid = getuersInfo_json.data.uname;
					player.m_Coin3 = long.Parse(getuersInfo_json.data.jfen);
					player.m_Coin6 = long.Parse(getuersInfo_json.data.credit);
					player.VipLevel = long.Parse(getuersInfo_json.data.viplv);
					player.m_Coin0 = long.Parse(getuersInfo_json.data.coin1);
					player.m_Coin5 = long.Parse(getuersInfo_json.data.dhk);
					player.Autograph = getuersInfo_json.data.uinfo;
					player.GameWinNum = long.Parse(getuersInfo_json.data.gwin);
					player.GameLoseNum = long.Parse(getuersInfo_json.data.glose);
					player.m_Coin1 = long.Parse(getuersInfo_json.data.coin2);
					player.MotoringID = int.Parse(getuersInfo_json.data.usecar);
					player.guild = int.Parse(getuersInfo_json.data.unionId);
					player.guildName = getuersInfo_json.data.unionName;
					// When the looked-up uid is the local player's own, the guild name is also
					// copied to Desk.Players[0].
					if (player.m_Uid == Desk.Players[0].m_Uid)
					{
						Desk.Players[0].guildName = getuersInfo_json.data.unionName;
					}
					player.Jf = getuersInfo_json.data.integral;
					player.PlayerIndex = 1;
					// Fills RecItem2 with six items, ids 103 to 108 in order, each with the count
					// from stool3 to stool8. For example, stool5 "2" gives CloneItem(105, 2).
					player.Bag.RecItem2.Clear();
					ItemSrc itemSrc = GameConfig.SrcItemList.CloneItem(103, int.Parse(getuersInfo_json.data.stool3));
					player.Bag.RecItem2.Add(itemSrc);
					itemSrc = GameConfig.SrcItemList.CloneItem(104, int.Parse(getuersInfo_json.data.stool4));
					player.Bag.RecItem2.Add(itemSrc);
					itemSrc = GameConfig.SrcItemList.CloneItem(105, int.Parse(getuersInfo_json.data.stool5));
					player.Bag.RecItem2.Add(itemSrc);
					itemSrc = GameConfig.SrcItemList.CloneItem(106, int.Parse(getuersInfo_json.data.stool6));
					player.Bag.RecItem2.Add(itemSrc);
					itemSrc = GameConfig.SrcItemList.CloneItem(107, int.Parse(getuersInfo_json.data.stool7));
					player.Bag.RecItem2.Add(itemSrc);
					itemSrc = GameConfig.SrcItemList.CloneItem(108, int.Parse(getuersInfo_json.data.stool8));
					player.Bag.RecItem2.Add(itemSrc);
					Room.UesJson = player;
				}
			}
		}
		catch (Exception)
		{
		}
	}

	public static void RandList(int rankType)
	{
		Player player = Desk.Players[0];
		string uRL_Rank_new = GameConfig.URL_Rank_new;
		WWWForm wwwform = new WWWForm();
		int time_Server = MessageLogic.Time_Server;
		int num = -1;
		num = 11;
		string value = MessageDate.JalrevexPwdMd5(player.Uid.ToString() + player.sp.ToString() + player.pwdMd5.ToString() + num.ToString() + time_Server.ToString());
		wwwform.AddField("arr1", player.Uid);
		wwwform.AddField("arr2", player.sp);
		wwwform.AddField("arr3", player.pwdMd5);
		wwwform.AddField("arr4", num);
		wwwform.AddField("arr5", time_Server);
		wwwform.AddField("arr6", value);
		// The server's code is one higher than rankType, so rankType 0 is sent as 1.
		wwwform.AddField("arr0", rankType + 1);
		GameWWW.DownLoad(uRL_Rank_new, wwwform, null, new DownLoadCallback(GameWWW.RankInfo));
	}

	private static void RankInfo(WWW www, object callbackArg)
	{
		try
		{
			if (www.error == null && www.text != string.Empty)
			{
				Rank_New rank_New = JsonMapper.ToObject<Rank_New>(www.text.Trim());
				if (rank_New.status == "0")
				{
					// Room.rangk collects replies in arrival order. When it already holds three,
					// it and RankStore lists 0 to 2 are cleared first, so the fourth reply becomes
					// the only entry.
					if (Room.rangk.Count == 3)
					{
						Room.rangk.Clear();
						for (int i = 0; i < 3; i++)
						{
							RankStore.ClearList(i);
						}
					}
					Room.rangk.Add(rank_New);
				}
			}
		}
		catch (Exception)
		{
		}
	}

	public static void Lucky_card(int typestate, int CardID, int type)
	{
		Player player = Desk.Players[0];
		string uRL_lucky_card = GameConfig.URL_lucky_card;
		WWWForm wwwform = new WWWForm();
		int time_Server = MessageLogic.Time_Server;
		int num = -1;
		num = 11;
		string value = MessageDate.JalrevexPwdMd5(player.Uid.ToString() + player.sp.ToString() + player.pwdMd5.ToString() + num.ToString() + time_Server.ToString());
		wwwform.AddField("arr1", player.Uid);
		wwwform.AddField("arr2", player.sp);
		wwwform.AddField("arr3", player.pwdMd5);
		wwwform.AddField("arr4", num);
		wwwform.AddField("arr5", time_Server);
		wwwform.AddField("arr6", value);
		wwwform.AddField("arr0", typestate);
		// typestate 1 sends a card id and type and shows the result. typestate 2 with CardID 1 or
		// 2 chooses which of the two Room fields receives the list.
		if (typestate == 1)
		{
			wwwform.AddField("arr7", CardID);
			wwwform.AddField("arr8", type);
			GameWWW.DownLoad(uRL_lucky_card, wwwform, null, new DownLoadCallback(GameWWW.Lucky_cardJson));
		}
		else if (typestate == 2)
		{
			wwwform.AddField("arr7", CardID);
			if (CardID == 1)
			{
				GameWWW.DownLoad(uRL_lucky_card, wwwform, null, new DownLoadCallback(GameWWW.Lucky_cardUersJson));
			}
			else if (CardID == 2)
			{
				GameWWW.DownLoad(uRL_lucky_card, wwwform, null, new DownLoadCallback(GameWWW.Lucky_cardUersmoreJson));
			}
		}
	}

	/// <summary>
	/// Whether the status is "0" or not, the card button is re-enabled and UIFrmTips is hidden, so
	/// the UI is never left locked. Success also opens the record frame.
	/// </summary>
	private static void Lucky_cardJson(WWW www, object callbackArg)
	{
		try
		{
			if (www.error == null && www.text != string.Empty)
			{
				GetLucky_card_json getLucky_card_json = JsonMapper.ToObject<GetLucky_card_json>(www.text.Trim());
				if (getLucky_card_json.status == "0")
				{
					UIManage.Self.GetFrm<UIFrmTips>().Hide();
					UIManage.Self.GetFrm<UIFrmrecordJV>().SHow(getLucky_card_json);
					UIManage.Self.GetFrm<UIFrmluckycard>().btnyuanEnbledtrue();
				}
				else
				{
					UIManage.Self.GetFrm<AllSuccesTips>().Show(getLucky_card_json.info, 0);
					UIManage.Self.GetFrm<UIFrmluckycard>().btnyuanEnbledtrue();
					UIManage.Self.GetFrm<UIFrmTips>().Hide();
				}
			}
		}
		catch (Exception)
		{
		}
	}

	private static void Lucky_cardUersJson(WWW www, object callbackArg)
	{
		try
		{
			if (www.error == null && www.text != string.Empty)
			{
				Lucky_cardUersJson lucky_cardUersJson = JsonMapper.ToObject<Lucky_cardUersJson>(www.text.Trim());
				if (lucky_cardUersJson.status == "0")
				{
					// On status "0", Room.cardUersJson takes the reply's data. Failures leave the
					// previous value.
					Room.cardUersJson = lucky_cardUersJson.data;
				}
			}
		}
		catch (Exception)
		{
		}
	}

	private static void Lucky_cardUersmoreJson(WWW www, object callbackArg)
	{
		try
		{
			if (www.error == null && www.text != string.Empty)
			{
				Lucky_cardUersJson lucky_cardUersJson = JsonMapper.ToObject<Lucky_cardUersJson>(www.text.Trim());
				if (lucky_cardUersJson.status == "0")
				{
					// Same as Lucky_cardUersJson, but fills Room.cardUersmoreJson, the Room field
					// used when CardID is 2.
					Room.cardUersmoreJson = lucky_cardUersJson.data;
				}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Runs the same request up to TryCount times, starting attempts one after another, and reports
	/// the first attempt that finishes without error. Earlier attempts keep running when a new one
	/// starts, so a slow first attempt can still win.
	/// </summary>
	public static IEnumerator VelnetraWWW(string Url, WWWForm Form = null, int TryCount = 5, float TimeOut = 5f, float delayTime = 0f, GameWWW.VelnetraWWWCallBack Callback = null, object arg = null)
	{
		if (delayTime > 0f)
		{
			yield return new WaitForSeconds(delayTime);
		}
		int index = 0;
		WWW[] www = new WWW[TryCount];
		// currtime is taken after the optional delay, so TimeOut counts from when the first
		// request starts.
		float alltime = TimeOut;
		float currtime = Time.time;
		float[] btime = new float[TryCount];
		int state = -1;
		int create = 0;
		int errorCount = 0;
		if (TryCount <= 0)
		{
			TryCount = 1;
		}
		// A non-positive TimeOut becomes five seconds per try. For example, 3 tries give a
		// 15-second overall limit.
		if (alltime <= 0f)
		{
			alltime = (float)(TryCount * 5);
		}
		// Each attempt's own limit is an equal share of the total. The defaults 5 s and 5 tries
		// give 1 s each, while 5 s and 3 tries give about 1.67 s.
		float ptimeout = alltime / (float)TryCount;
		if (ptimeout <= 0f)
		{
			ptimeout = 5f;
		}
		if (Form != null)
		{
			www[index] = new WWW(Url, Form);
		}
		else
		{
			www[index] = new WWW(Url);
		}
		// btime keeps each attempt's start so only the newest attempt's age decides when the next
		// one starts.
		btime[index] = Time.time;
		index++;
		while (state < 0)
		{
			yield return 1;
			create = 0;
			errorCount = 0;
			// Each frame scans every started attempt. The first one done without error sets state
			// to its index and ends the scan.
			for (int i = 0; i < index; i++)
			{
				if (www[i] != null && www[i].isDone)
				{
					if (www[i].error == null)
					{
						state = i;
						break;
					}
					// A failed attempt's slot is nulled and counted as an error. create asks for a
					// replacement attempt in this same frame.
					www[i] = null;
					create = 1;
				}
				if (www[i] == null)
				{
					errorCount++;
				}
			}
			if (state < 0)
			{
				// Only the newest attempt is timed. For example, with a 1.67 s share, attempts
				// start near 0, 1.67 and 3.34 s unless an error starts one sooner.
				if (www[index - 1] != null && Time.time - btime[index - 1] > ptimeout)
				{
					create = 1;
				}
				// At most one new attempt starts per frame, and no more than TryCount in total.
				if (index <= TryCount - 1 && create > 0)
				{
					if (Form != null)
					{
						www[index] = new WWW(Url, Form);
					}
					else
					{
						www[index] = new WWW(Url);
					}
					btime[index] = Time.time;
					index++;
				}
				// errorCount counts nulled slots among started attempts, so it reaches TryCount
				// only when every allowed attempt has started and failed.
				if (errorCount >= TryCount)
				{
					// This value is above any attempt index, so the check after the loop routes it
					// to the failure branch.
					state = 1000000;
				}
				if (Time.time - currtime > alltime)
				{
					state = 1000000;
				}
			}
		}
		if (state < TryCount)
		{
			for (int j = 0; j < TryCount; j++)
			{
				if (j != state && www[j] != null)
				{
					www[j] = null;
				}
			}
			if (Callback != null)
			{
				Callback(0, currtime, Time.time, delayTime, www[state], arg);
			}
		}
		else
		{
			for (int k = 0; k < TryCount; k++)
			{
				www[k] = null;
			}
			if (Callback != null)
			{
				Callback(1, currtime, Time.time, delayTime, null, arg);
			}
		}
		yield break;
	}

	public static Texture2D GetCoinTexture(int cointype)
	{
		// Loads "ComIco/coin_" plus the type from Resources, so type 2 loads "ComIco/coin_2". The
		// cast gives null when the asset is missing or is not a Texture2D.
		return Resources.Load("ComIco/coin_" + cointype) as Texture2D;
	}

	public static void DetectionHttpIfPass()
	{
		// Starts two coroutines: a probe of the user-info URL with 3 tries in 5 s, and a watcher
		// that reports the probe's outcome.
		string url = OperWWW.user_infoMoney();
		UIManage.Self.StartCoroutine(GameWWW.VelnetraWWW(url, null, 3, 5f, 0f, new GameWWW.VelnetraWWWCallBack(GameWWW.downPayXmlResultTemp), null));
		UIManage.Self.StartCoroutine(GameWWW.DetectionHttpNotPass());
	}

	private static void downPayXmlResultTemp(int result, float btime, float etime, float delaytime, WWW www, object arg)
	{
		// A null WWW means every try failed, so the check is marked as failed. Either way
		// isjixudengdai is cleared, which releases the watcher.
		if (www == null)
		{
			GameWWW.isDetectionHttpIfPass = false;
		}
		GameWWW.isjixudengdai = false;
	}

	/// <summary>
	/// Waits until the probe has answered and UIFrmSystem.Self exists with an active gameObject.
	/// Only then, if the probe failed, it shows strHttpError once and sets the flag back to true.
	/// </summary>
	private static IEnumerator DetectionHttpNotPass()
	{
		yield return 1;
		while (GameWWW.isjixudengdai || (!GameWWW.isjixudengdai && (UIFrmSystem.Self == null || (UIFrmSystem.Self != null && !UIFrmSystem.Self.gameObject.activeSelf))))
		{
			yield return new WaitForFixedUpdate();
		}
		if (!GameWWW.isDetectionHttpIfPass)
		{
			GameWWW.isDetectionHttpIfPass = true;
			UIManage.Self.GetFrm<AllSuccesTips>().Show(ConstString.Constring.strHttpError, 0);
		}
		yield break;
	}

	/// <summary>
	/// Keyed by head download URL. A present key means a download is pending, and the value counts
	/// calls made while it was pending. GetHeadImg adds keys, and a local hit or a finished
	/// download removes them.
	/// </summary>
	public static Dictionary<string, int> MapHeadUrl = new Dictionary<string, int>();

	/// <summary>
	/// Pic id waiting for the deletion reply in HeadImgDirJson, or -1 when no deletion is pending.
	/// </summary>
	public static int imgOKdel = -1;

	/// <summary>
	/// Becomes false when the connectivity probe fails and returns to true once the watcher has
	/// shown the error.
	/// </summary>
	public static bool isDetectionHttpIfPass = true;

	/// <summary>
	/// True while the connectivity probe has not yet called back. DetectionHttpNotPass waits on it.
	/// </summary>
	private static bool isjixudengdai = true;

	/// <summary>
	/// result is 0 with the winning WWW, or 1 with null. btime is when requests began after the
	/// delay, etime is completion time, and delaytime is the initial delay.
	/// </summary>
	public delegate void VelnetraWWWCallBack(int result, float btime, float etime, float delaytime, WWW www, object arg);
}
