/*
 * Runs account registration, name and nickname availability checks, phone code requests and
 * profile edits as Unity coroutines against the GameConfig endpoints, and holds the shared room
 * lists and the rules for entering rooms. Each Regest request builds a WWWForm and adds an skey,
 * made by joining chosen field values as text and passing them through MessageDate.LaiyouxiPwdMd5.
 * It then yields the WWW request, maps the reply with LitJson and reports through a callback
 * rather than a return value. Most failures are reported as result 1000 with
 * ConstString.Constring.RegTip19 as the message. A successful EditUinfo also writes the change
 * into MessageLogic, Desk.Players[0] and the saved account list. Room checks a Player's coin
 * balances and VIP level against a RoomType's LimitCoin entries and formats entry and base-stake
 * text, and the remaining classes are plain data holders.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
 
  /// <summary>
  /// Static helpers for account requests. Every network method is an IEnumerator, so it must be run
  /// with StartCoroutine; only GetPhoneYZM and Auto_Regest start their own coroutines on the
  /// MonoBehaviour they are given.
  /// </summary>
  public class Regest
    {

        private static Dictionary<string, int> ji;



        /// <summary>
        /// 注册用户
        /// </summary>
        /// <param name="reg_type"></param>
        /// <param name="userid"></param>
        /// <param name="pwd"></param>
        /// <param name="nick"></param>
        /// <param name="sp"></param>
        /// <param name="sex"></param>
        /// <param name="headid"></param>
        /// <param name="Yzm"></param>
        /// <param name="callBack"></param>
        /// <returns></returns>
        public static IEnumerator IERegistUser(Reg_Type reg_type, string userid, string pwd, string nick, int sp, int sex, int headid, string Yzm, RegistResult callBack)
        {
            // IsOk decides whether the account-creation request is sent at all. Result starts at
            // -1, and the callback gets that value when the phone step ends with neither a known
            // reply nor an 18-character one.
            bool IsOk = false;
            int Result = -1;
            string skey;


            //手机验证登陆 判断验证码和手机号
            if (reg_type == Reg_Type.REG_PHONE)
            {



                // Phone registration asks REG_GET_PHONE_URL again with opt 0 and compares the
                // reply with the code the user typed. Yzm is read only on this path.
                WWWForm form1 = new WWWForm();

                // The values are joined as text before processing. For example, userid
                // "13912345678" and sp 3 give "13912345678" + "3" + "0" = "1391234567830".
                skey = userid + sp + 0;
                skey = MessageDate.LaiyouxiPwdMd5(skey);
                form1.AddField("tel", userid);
                form1.AddField("sp", sp);
                form1.AddField("opt", 0);
                form1.AddField("skey", skey);
                WWW call = new WWW(GameConfig.REG_GET_PHONE_URL, form1);
                // Yielding the WWW suspends the coroutine until the request finishes, so call.text
                // is complete on the next line.
                yield return call;
                string callret = call.text.Trim();


                // The short replies "0", "1" and "2" become result codes 100, 101 and 102. They
                // leave IsOk false, so no account is created.
                switch (callret)
                {
                    case "0":
                        Result = 100;
                        break;
                    case "1":
                        Result = 101;
                        break;
                    case "2":
                        Result = 102;
                        break;

                    default:
                        // An 18-character reply holds a six-character code at positions 0 to 5 and
                        // a separator at 6, which is skipped. The eleven characters from 7 onward
                        // are compared with userid. A reply of any other length leaves Result at
                        // -1.
                        if (callret.Length == 18)
                        {
                            string yzm = callret.Substring(0, 6);
                            string tmpSHouji = callret.Substring(7, callret.Length - 7);
                            if (yzm == Yzm && userid == tmpSHouji)
                            {
                                IsOk = true;
                            }
                            else
                            {
                                // Both values must match. A wrong code or a reply for another
                                // number gives 103 and stops registration.
                                Result = 103;
                            }
                        }
                        break;

                }

            }
            else
            {
                // Other registration types, including the REG_EMAIL type used by automatic
                // registration, skip the code check and go straight to account creation.
                IsOk = true;
            }
            //验证通过
            if (IsOk)
            {
                WWWForm form = new WWWForm();

                // Only the LaiyouxiPwdMd5 form of the password is posted, and the same value is
                // part of the skey below. Both must therefore use this one value.
                string md5pwd = MessageDate.LaiyouxiPwdMd5(pwd);

                // The nickname goes through str2utf8 before it is posted. The nickname
                // availability check does the same, so both requests send the same text.
                nick = str2utf8(nick);
               
                // The order is userid, sp, processed password, sex, headid. Changing the order or
                // the set of fields gives a different skey.
                skey  = userid + sp + md5pwd + sex + headid;
                skey = MessageDate.LaiyouxiPwdMd5(skey);

                form.AddField("uname", userid);
                form.AddField("nick", nick);
                form.AddField("sp", sp);
                form.AddField("pwd", md5pwd);
                form.AddField("sex", sex);
                form.AddField("head", headid);
                form.AddField("gameid",GameConfig.GameId);
                // Application.platform is sent as the integer value of its enum.
                form.AddField("type", (int)Application.platform );
                form.AddField("channel", GameConfig.GameChannel);
                form.AddField("imei", SystemInfo.deviceUniqueIdentifier);
                form.AddField("ver", GameConfig.VersionId);
                form.AddField("skey",skey );

                WWW www = new WWW(GameConfig.REG_URL, form);
                yield return www;
                Json_RegiestReg_Type retinfo = null;
                if (www.error == null)
                {
                    try
                    {
                        string ret = www.text.Trim();
                        
                        // When the reply maps, the server's uname, Spint and Retint replace
                        // userid, sp and Result. The callback then reports what the server
                        // registered rather than what was sent.
                        retinfo = JsonMapper.ToObject<Json_RegiestReg_Type>(ret);
                        if (retinfo != null)
                        {
                            ret = retinfo.ret.ToString();
                         

                            userid = retinfo.uname;
                            sp = retinfo.Spint;
                            Result = retinfo.Retint;
                        }
                        else
                        {
                            // A null mapping, an exception while parsing and a transport error all
                            // end the same way: result 1000 with RegTip19 as the message. retinfo
                            // is therefore never null when the callback reads retinfo.str.
                            retinfo = new Json_RegiestReg_Type();
                            Result = 1000;
                            retinfo.ret = Result.ToString();
                            retinfo.str = ConstString.Constring.RegTip19;
                        }
                    }
                    catch (System.Exception e)
                    {
                        retinfo = new Json_RegiestReg_Type();
                        Result = 1000;
                        retinfo.ret = Result.ToString();
                        retinfo.str = ConstString.Constring.RegTip19;
                        Debug.LogError(e.Message);
                    }


                }
                else
                {
                    Result = 1000;
                    retinfo = new Json_RegiestReg_Type();
                    Result = 1000;
                    retinfo.ret = Result.ToString();
                    retinfo.str = ConstString.Constring.RegTip19;
                    Debug.LogError(www.error);
                }

                if (callBack != null)
                {
                    // The callback receives the caller's plain pwd argument, not md5pwd.
                    callBack(reg_type, Result, userid, pwd, sp, retinfo.str);
                }

            }
            else if (callBack != null)
            {
                // A failed phone step reaches the callback with 100, 101, 102, 103 or -1 and an
                // empty message.
                callBack(reg_type, Result, userid, pwd, sp, string.Empty);
            }


        }

        /// <summary>
        /// 判断用户名是否已存在
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public static IEnumerator IEcheck_user_is_Exist(Reg_Type reg_type, string userid, int sp, RegistResult callBack)
        {

            WWWForm form = new WWWForm();

            // This skey depends only on the fixed text "1", not on userid. The nickname check uses
            // "2" in the same way.
            string skey = "1";
            skey = MessageDate.LaiyouxiPwdMd5(skey);
            form.AddField("strval", userid);
            form.AddField("type", 1);
            form.AddField("sp", sp);
            form.AddField("skey", skey);


            WWW www = new WWW(GameConfig.REG_CHECK_USERID_URL, form);
            yield return www;
            string ret = www.text.Trim();

            // checkinfo starts as a fresh object so the fallback branches have something to fill.
            // A successful parse replaces it entirely.
            Json_CheckReg_Type checkinfo = new Json_CheckReg_Type();

            if (www.error == null && ret != string.Empty && ret!= null )
            {

                try
                {
                    checkinfo = JsonMapper.ToObject<Json_CheckReg_Type>(ret);
                }
                catch (System.Exception e)
                {

                    // The fallback keeps type "1" and the requested userid, so the callback still
                    // reports which name was checked, with ret "1000" and RegTip19.
                    checkinfo.type = "1";
                    checkinfo.strval = userid;
                    checkinfo.ret = "1000";
                    checkinfo.str = ConstString.Constring.RegTip19;
                    Debug.LogError(e.Message);
                }



            }
            else
            {
                checkinfo.type = "1";
                checkinfo.strval = userid;
                checkinfo.ret = "1000";
                checkinfo.str = ConstString.Constring.RegTip19;
                Debug.LogError(www.error);
            }

            if (callBack != null)
            {
                // The password slot is empty because this check involves no password. The result
                // code comes from checkinfo.Regint.
                callBack(reg_type, checkinfo.Regint, checkinfo.strval, string.Empty, sp, checkinfo.str);
            }





        }

        /// <summary>
        /// 请求设置验证码
        /// </summary>
        /// <param name="monBhv"></param>
        /// <param name="userid"></param>
        /// <param name="type"></param>
        /// <param name="callBack"></param>
        public static void GetPhoneYZM(MonoBehaviour monBhv, string userid, int type, RegistPhoneCodeResult callBack)
        {
            // The coroutine belongs to monBhv. Unity stops it if that behaviour's GameObject is
            // destroyed or deactivated, and the callback then never fires.
            monBhv.StartCoroutine(IeSetPhoneYZM(userid, type, callBack));

        }

        public static IEnumerator IeSetPhoneYZM(string userid, int type, RegistPhoneCodeResult callBack)
        {
            // sp comes from GameConfig.GameCurrSP as text instead of from a parameter. The skey
            // joins userid, that text and type in that order.
            string sp = GameConfig.GameCurrSP.ToString();
            WWWForm form = new WWWForm();
            string skey = userid + sp + type.ToString();
            skey = MessageDate.LaiyouxiPwdMd5(skey);
            form.AddField("tel", userid);
            form.AddField("sp", sp);
            form.AddField("opt", type);
            form.AddField("skey", skey);

            WWW www = new WWW(GameConfig.REG_GET_PHONE_URL, form);
            yield return www;
            string ret = www.text.Trim();

            // The reply uses the same 18-character layout as in IERegistUser. Result 0, the number
            // and the code are reported only when the number matches userid. Every other reply
            // gives -1 with empty strings.
            if (ret.Length == 18)
            {
                string yzm = ret.Substring(0, 6);
                string tmpSHouji = ret.Substring(7, ret.Length - 7);
                if (userid == tmpSHouji)
                {

                    if (callBack != null)
                    {
                        callBack(Reg_Type.REG_PHONE, 0, tmpSHouji, yzm);
                    }

                }
                else
                {
                    if (callBack != null)
                    {
                        callBack(Reg_Type.REG_PHONE, -1, string.Empty, string.Empty);
                    }
                }
            }
            else
            {
                if (callBack != null)
                {
                    callBack(Reg_Type.REG_PHONE, -1, string.Empty, string.Empty);
                }
            }

         }


        /// <summary>
        /// 判断昵称是否已存在
        /// </summary>
        /// <param name="regType"></param>
        /// <param name="nick"></param>
        /// <param name="sp"></param>
        /// <param name="callBack"></param>
        /// <returns></returns>
        public static IEnumerator IEcheck_nick_is_Exist(Reg_Type regType, string nick, int sp, RegistResult callBack)
        {

            WWWForm form = new WWWForm();
            // The converted nick is what gets posted, and it is also what the fallback reports
            // back as strval.
            nick = str2utf8(nick);
            string skey = "2";
            skey = MessageDate.LaiyouxiPwdMd5(skey);
            form.AddField("strval", nick);
            form.AddField("type", 2);
            form.AddField("sp", sp);
            form.AddField("skey", skey);


            WWW www = new WWW(GameConfig.REG_CHECK_NICK_URL, form);
            yield return www;
            string ret = www.text.Trim();
            Json_CheckReg_Type checkinfo = new Json_CheckReg_Type();

            if (www.error == null && ret != string.Empty  && ret != null)
            {

                try
                {
                    checkinfo = JsonMapper.ToObject<Json_CheckReg_Type>(ret);

                }
                catch (System.Exception e)
                {
                    // This fallback matches the user-name check but uses type "2", so the caller
                    // can tell which check failed.
                    checkinfo.type = "2";
                    checkinfo.strval = nick;
                    checkinfo.ret = "1000";
                    checkinfo.str = ConstString.Constring.RegTip19;
                    Debug.LogError(e.Message);
                }



            }
            else
            {
                checkinfo.type = "2";
                checkinfo.strval = nick;
                checkinfo.ret = "1000";
                checkinfo.str = ConstString.Constring.RegTip19;
                Debug.LogError(www.error);
            }

            if (callBack != null)
            {
                callBack(regType, checkinfo.Regint, checkinfo.strval, string.Empty, sp, checkinfo.str);
            }

        }




        /// <summary>
        /// 设置性别跟头像
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="sex"></param>
        /// <param name="head"></param>
        /// <param name="callBack"></param>
        /// <returns></returns>
        public static IEnumerator IESetSexAndHead(string userid, int sp, int sex, int head,string nick,string pwd, RegistResult callBack)
        {

            int result = 0;

            WWWForm form = new WWWForm();


            // The skey joins userid, sp, sex and head in the same order as the form fields.
            string skey = userid + sp + sex + head;
            skey = MessageDate.LaiyouxiPwdMd5(skey);
            form.AddField("uname", userid);
            form.AddField("sp", sp);
            form.AddField("sex", sex);
            form.AddField("head", head);
            form.AddField("skey", skey);

            WWW www = new WWW(GameConfig.REG_UPDATE_URL, form);
            yield return www;
            result = UpdateResult(www);


            // callBack is invoked without a null check, so callers must pass one. The reported
            // type is always REG_EMAIL, and the result comes from UpdateResult.
            callBack(Reg_Type.REG_EMAIL, result, userid,pwd, sp, string.Empty);


        }



        /// <summary>
        /// 设置用户信息
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="Newuserid"></param>
        /// <param name="sp"></param>
        /// <param name="sex"></param>
        /// <param name="head"></param>
        /// <param name="nick"></param>
        /// <param name="pwd"></param>
        /// <param name="callBack"></param>
        /// <returns></returns>
        public static IEnumerator IESetPlayerInfo(string uid, string Newuserid, int sp, int sex, int head, string nick, string pwd, RegistResult callBack)
        {

            int result = 0;

            WWWForm form = new WWWForm();


            // The skey joins uid, Newuserid, sex and head. sp is not posted; it is only handed
            // back to the callback.
            string skey = uid + Newuserid + sex + head;
            skey = MessageDate.LaiyouxiPwdMd5(skey);
            form.AddField("uid", uid);
            form.AddField("newuname", Newuserid);
            form.AddField("sex", sex);
            form.AddField("head", head);
            form.AddField("skey", skey);

            WWW www = new WWW(GameConfig.REG_UPDATE_URL, form);
            yield return www;
            result = UpdateResult(www);


            // The callback reports Newuserid as the user id. As in IESetSexAndHead, callBack must
            // not be null.
            callBack(Reg_Type.REG_EMAIL, result, Newuserid, pwd, sp, string.Empty);


        }

        // The reply of a profile update (result "0" ok), as EditUinfo reads it; a failed request or an
        // unreadable reply is 1000.
        static int UpdateResult(WWW www)
        {
            try
            {
                return www.error == null ? JsonMapper.ToObject<Json_EditUserinfo_Type>(www.text.Trim()).retint : 1000;
            }
            catch (System.Exception)
            {
                return 1000;
            }
        }

        /// <summary>
        /// 自动创建账号
        /// </summary>
        public static  void Auto_Regest(MonoBehaviour mono, RegistResult RegCallBack)
        {
            // The same mono later starts IERegistUser. The whole automatic registration therefore
            // depends on that behaviour staying active.
            mono.StartCoroutine_Auto(IEAuto_Regest(mono, RegCallBack));
        }

        static IEnumerator IEAuto_Regest(MonoBehaviour mono, RegistResult RegCallBack)
        { 
            string callret = string.Empty;
            Json_AutoRet_Type autoinfo = null ;
            WWWForm form = new WWWForm();

            // The request carries only platform, sp, game id, channel and version. The reply
            // supplies uid, pwd, nick, sp, sex and head for the new account.
            form.AddField("type", (int)Application.platform);
            form.AddField("sp", GameConfig.GameCurrSP);
            form.AddField("gameid", GameConfig.GameId);
            form.AddField("channel", GameConfig.GameChannel);
            form.AddField("ver", GameConfig.VersionId);


            WWW www = new WWW(GameConfig.URL_AUTOREGEST_INFO, form);
            yield return www;

            if (www.error == null)
            {
                callret = www.text;
                autoinfo = JsonMapper.ToObject<Json_AutoRet_Type>(callret);
                if (autoinfo != null)
                {
                    velnetraTalkingData.Self.SetUserEvent(UserWant.GetRegistAccont, null, null, "GetRegistAccont ok");
                    // Registration is chained rather than awaited. This coroutine ends right after
                    // starting IERegistUser, and RegCallBack later fires from there with the
                    // registration result. The "0" passed as the code is never read, because
                    // REG_EMAIL skips the phone step.
                    mono.StartCoroutine_Auto(IERegistUser(Reg_Type.REG_EMAIL, autoinfo.uid, autoinfo.pwd, autoinfo.nick, autoinfo.Spint, autoinfo.Sexint, autoinfo.Headint, "0", RegCallBack));
                }
                else
                {
                    velnetraTalkingData.Self.SetUserEvent(UserWant.GetRegistAccont, null, null, "GetRegistAccont null");
                }
               
            }
            // This branch covers both a transport error and a null mapping. In the null case both
            // the "null" and the "err" events are logged. RegCallBack gets 1000 with empty strings
            // and sp 0.
            if (www.error != null || autoinfo == null)
            {
                velnetraTalkingData.Self.SetUserEvent(UserWant.GetRegistAccont, null, null, "GetRegistAccont err");
                Debug.LogError(www.error);
                //自动获取请求异常 显示异常错误
                RegCallBack(Reg_Type.REG_EMAIL, 1000, string.Empty, string.Empty, 0, string.Empty);
            }  
        }

        /// <summary>
        /// 修改用户资料
        /// </summary>
        /// <param name="edittype"></param>
        /// <param name="uid"></param>
        /// <param name="sp"></param>
        /// <param name="pwd"></param>
        /// <param name="editval"></param>
        /// <param name="callBack"></param>
        public static IEnumerator EditUinfo(int edittype, int uid, int sp, string pwd, string editval, RegistEditUinfoCallback callBack)
        {
            //判断密码类型
            string pwdmd5 = string.Empty;
            // A 32-character pwd is treated as already in the LaiyouxiPwdMd5 form and sent
            // unchanged; any other length is processed first. The type 7 new value below follows
            // the same rule.
            if (pwd.Length != 32)
            {
                pwdmd5 = MessageDate.LaiyouxiPwdMd5(pwd);
            }
            else
            {
                pwdmd5 = pwd;
            }
            // editvalsrc keeps the plain new value for type 7. MyGameInfo.pwd later takes it,
            // while the request and the saved account use the processed form.
            string editvalsrc = editval;
            //md5修改密码
            if (edittype == 7 && editval.Length != 32)
            {
                editval = MessageDate.LaiyouxiPwdMd5(editval);
            }
            Debug.Log("edittype=" + edittype + " uid=" + uid);
            Json_EditUserinfo_Type ret = new Json_EditUserinfo_Type();
            WWWForm form = new WWWForm();

            
            // The skey joins "1", uid, sp, pwdmd5, the platform integer and the server time in
            // that order. arr0 to arr5 carry the same six values in the same order.
            int currtime = MessageLogic.Time_Server;
            string skey = "1" + uid.ToString() + sp.ToString() + pwdmd5 + ((int)(Application.platform)).ToString() + currtime.ToString();
            skey = MessageDate.LaiyouxiPwdMd5(skey);


            form.AddField("arr0", 1);
            form.AddField("arr1", uid);
            form.AddField("arr2", sp);
            form.AddField("arr3", pwdmd5);
            form.AddField("arr4", (int)Application.platform);
            form.AddField("arr5", currtime);
            form.AddField("arr6", skey);
         
            // arr7 selects which field is edited and arr8 carries the new value, in processed form
            // for type 7.
            form.AddField("arr7", edittype);
            form.AddField("arr8", editval);

       
            WWW www = new WWW(GameConfig.REG_UPDATE_URL, form);
            yield return www;

            Debug.Log(www.text);


            try
            {
                if (www.error == null)
                {
                    // When the transport succeeds, the mapped reply replaces ret. On a transport
                    // error the fresh ret gets arr0 "1", the uid, edittype, editval, result "1000"
                    // and RegTip19, and a parse exception fills it the same way.
                    ret = JsonMapper.ToObject<Json_EditUserinfo_Type>(www.text.Trim());
                }
                else
                {
                    ret.arr0 = "1";
                    ret.arr1 = uid.ToString();

                    ret.arr7 = edittype.ToString();
                    ret.arr8 = editval;
                    ret.result = "1000";
                    ret.msg = ConstString.Constring.RegTip19;
                    Debug.LogError(www.error);
                }

            }
            catch (System.Exception e)
            {
                ret.arr0 = "1";
                ret.arr1 = uid.ToString();
                ret.arr7 = edittype.ToString();
                ret.arr8 = editval;
                ret.result = "1000";
                ret.msg = ConstString.Constring.RegTip19;
                Debug.LogError(e.Message);
            }


            // Local state changes only when retint is 0. The values written come from the reply's
            // arr8, except the plain password kept in editvalsrc.
            if (ret.retint == 0)
            {


                switch (edittype)
                {
                    // The new user id goes into MyGameInfo and Desk.Players[0]. The account list
                    // is written to AccountDataPath only when it holds an entry for uid.
                    case 1:
                        //数据处理
                        MessageLogic.MyGameInfo.userid = ret.arr8;
                        Desk.Players[0].Userid = ret.arr8;
                        AccountInfo accprev = MessageLogic.AccountList.GetAccountInfoByUid(uid);
                        if (accprev != null)
                        {
                            accprev.userid = ret.arr8;
                            Account.SaveAccountList(GameConfig.AccountDataPath, MessageLogic.AccountList);
                        }
                        break;
                    case 2:
                        //数据处理
                        MessageLogic.MyGameInfo.nick = ret.arr8;
                        Desk.Players[0].Nick = ret.arr8;
                        AccountInfo accprev2 = MessageLogic.AccountList.GetAccountInfoByUid(uid);
                        if (accprev2 != null)
                        {
                            accprev2.nick = ret.arr8;
                            Account.SaveAccountList(GameConfig.AccountDataPath, MessageLogic.AccountList);
                        }
                        break;
                    case 3:
                        //数据处理
                        MessageLogic.MyGameInfo.head = ret.arr8;
                        // int.Parse throws on a non-numeric arr8. The exception would end the
                        // coroutine before the callback runs, after MyGameInfo.head has already
                        // changed.
                        Desk.Players[0].TouX = int.Parse(ret.arr8);
                        AccountInfo accprev3 = MessageLogic.AccountList.GetAccountInfoByUid(uid);
                        if (accprev3 != null)
                        {
                            accprev3.head = ret.arr8;
                            Account.SaveAccountList(GameConfig.AccountDataPath, MessageLogic.AccountList);
                        }
                        break;
                    case 4:
                        break;
                    case 5:
                        break;
                    case 6:
                        Desk.Players[0].Autograph = ret.arr8;
                        break;
                    // The new password is stored in three forms: plain in MyGameInfo.pwd, the
                    // reply's arr8 as the player's pwdMd5, and the processed editval in the saved
                    // account.
                    case 7:
                        MessageLogic.MyGameInfo.pwd = editvalsrc;
                        Desk.Players[0].pwdMd5 = ret.arr8;
                        AccountInfo accprev7 = MessageLogic.AccountList.GetAccountInfoByUid(uid);
                        if (accprev7 != null)
                        {
                            accprev7.pwd = editval;
                            Account.SaveAccountList(GameConfig.AccountDataPath, MessageLogic.AccountList);
                        }
                        break;
                    case 8:
                        // byte.Parse needs arr8 to be a whole number from 0 to 255; anything else
                        // throws. No account list is written for this type.
                        Desk.Players[0].Usex = byte.Parse(ret.arr8);
                        AccountInfo accprev8 = MessageLogic.AccountList.GetAccountInfoByUid(uid);
                        break;


                }

                // The event is logged only on success and records the result and the edit type.
                velnetraTalkingData.Self.SetUserEvent(UserWant.PlayerInfo, Desk.Players[0], null, "PlayerInfo _Change_result " + ret.retint + "_" + edittype);
            }

            if (callBack != null)
            {
                // In the fallback, arr1 holds the uid text, so int.Parse succeeds. With a mapped
                // reply it depends on the server returning a numeric arr1.
                callBack(ret.retint, int.Parse(ret.arr1), edittype, ret.arr8, ret.msg);
            }



        }

        //返回码返回码： 2  含特殊符号或非法用户名  1 不符合格式 0 ok
        public static int check_userid_str_isphone(string userid)
        {

            // userid must not be null, because Length is read first. A length outside 5 to 30
            // returns 1 before any space or pattern check.
            if (userid.Length < 5 || userid.Length > 30)
            {
                return 1;
            }
            else
                if (userid.IndexOf(" ") > 0)
            {
                return 2;
            }

            // The pattern is anchored and accepts exactly eleven digits starting with 13, 14, 15
            // or 18. For example, "13912345678" gives 0, while "17912345678" and "1391234567" give
            // 2.
            string tmp = @"^(13([0-9])|14([0-9])|15([0-9])|18([0-9]))\d{8}$";

            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(tmp);
            if (reg.IsMatch(userid))
            {
                return 0;
            }

            return 2;

        }

        public static int check_userid_str_isemail(string userid)
        {

            if (userid.Length < 5 || userid.Length > 30)
            {
                return 1;
            }
            else
                if (userid.IndexOf(" ") > 0)
            {
                return 2;
            }

            string tmp = @"\w{1,}@\w{1,}\.\w{1,}";
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(tmp);
            if (reg.IsMatch(userid))
            {
                return 0;
            }
            return 2;
        }

        public static int check_is_pwd(string pwd)
        {
            // The length range here is 6 to 20, wider at the bottom than the user-id range of 5 to
            // 30.
            if (pwd.Length < 6 || pwd.Length > 20)
            {
                return 1;
            }
            else
                if (pwd.IndexOf(" ") > 0)
            {
                return 2;
            }
            // The pattern passes when pwd contains a run of six or more letters, digits or
            // underscores. For example, "abc123" gives 0, but "abc-def" gives 2 because no run
            // reaches six.
            string tmp = @"\w{6,20}";
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(tmp);
            if (reg.IsMatch(pwd))
            {
                return 0;
            }
            return 2;
        }

        public static int check_nick_str(string nick)
        {
            System.Text.Encoding utf = System.Text.Encoding.GetEncoding("utf-8");
            // Length is counted in UTF-8 bytes, so a CJK character counts as three. "ab" is 2
            // bytes and returns 1, while two CJK characters make 6 bytes and pass the length
            // check.
            int length = utf.GetBytes(nick).Length;

            if (length > 15 || length < 5)
            {
                return 1;
            }
            else
                if (nick.IndexOf(" ") > 0)
            {
                return 2;
            }
            else
                if (nick[0] >= '0' && nick[0] <= '9')
            {
                return 2;
            }

            return 0;
        }

        /// <summary>
        /// Encodes the string to UTF-8 bytes and decodes those bytes again with Encoding.UTF8.
        /// </summary>
        static string str2utf8(string str1)
        {
            System.Text.Encoding utf = System.Text.Encoding.GetEncoding("utf-8");

            byte[] inbytes = utf.GetBytes(str1);
            string str = System.Text.Encoding.UTF8.GetString(inbytes);


            return str;
        }
    }
 
  /// <summary>
  /// Static state shared by every caller for the life of the process. Clear resets only RoomList
  /// and currRoomInfo.
  /// </summary>
  public static class Room
    {
        /// <summary>
        /// 房间列表
        /// </summary>
        public static List<RoomType> RoomList = new List<RoomType>();

        /// <summary>
        /// 私人场房间等级配置文件
        /// </summary>
        public static List<Vip_RoomInfo> vipRoomList = new List<Vip_RoomInfo>();

        /// <summary>
        /// 当前房间信息
        /// </summary>
        public static CurrRoomInfo currRoomInfo = new CurrRoomInfo();


        /// <summary>
        /// 创建的房间ID（用来判断是否沉溺了当前房间）
        /// </summary>
        public static int RoomCreateID=0;
		
		 public static List<Json_antuiji> tuijian = new List<Json_antuiji>();

		 public static int dayCount=0;	  //今天的天数 签到
		
		 /// <summary>
		/// 周末豪礼
		/// </summary>
		public static long MatchFen =0;
		
		 public static Player UesJson = new Player();    // 用户信息
		 public static signinxml sign = new signinxml();    // 签到xml文件
		 public static List<Shopbug> shopBuy = new  List<Shopbug>();
		 public static List<cardUers_json> cardUersmoreJson= new List<cardUers_json>();
		 public static List<cardUers_json>  cardUersJson = new List<cardUers_json>();
		 
		 public static List<Chai_Hong >Hong= new List<Chai_Hong>();
		 public static List<Day_signin_reward> signin_reward = new List<Day_signin_reward>();
		 public static List<Fa_Hong> FaHong = new List<Fa_Hong>();    //发红包列表
		 public static List<Fa_Hong> YiSHong = new List<Fa_Hong>();   //发红包列表
		 public static List<Fa_Hong> DQHong = new List<Fa_Hong>();   //发红包列表
		 public static List<Rank_New> rangk = new List<Rank_New>();     //排行榜列表
		 public static JsonAdsInfoLsit jsonadslist = new JsonAdsInfoLsit();    // 广告列表
		
        /// <summary>
        /// 检测是否能进入场次
        /// </summary>
        /// <returns></returns>
        public static bool checkCanEnterRoom(Player p, RoomType room)
        {
            // Passes IsSafeBox as false, so coin type 2 is never added in and isDibao is left
            // alone.
            return checkCanEnterRoom(p, room, false);
        }

        /// <summary>
        /// 检测房间是否可以加入牌桌
        /// </summary>
        /// <param name="p"></param>
        /// <param name="room"></param>
        /// <returns></returns>
        public static bool checkCanJoinDesk(Player p, RoomType room,int CoinMenkan)
        {
            return true;
        }

        /// <summary>
        /// 检测房间是否可以创建桌子
        /// </summary>
        /// <param name="p"></param>
        /// <param name="room"></param>
        /// <returns></returns>
        public static bool checkCanCreateDesk(Player p, RoomType room, int roomNum)
        {
            // 金币不足无法创建
            for (int i = 0; i < room.LimitCoin.Count; ++i)
            {
                long coin = p.GetCoin(1);
                // Only the LimitCoin entry at index 1 is checked, so a room with fewer than two
                // entries always allows creation. The player's coin type 1 is compared with
                // vipRoomList[roomNum - 1].coin, so roomNum counts from 1, and the entry's own
                // limitMin only needs to be positive.
                if (i == 1)
                {
                    if (room.LimitCoin[i].limitMin > 0 && coin < vipRoomList[roomNum - 1].coin)
                    {
                        return false; 
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns 0 when entry is allowed, 1 when below a minimum, 2 when above a maximum and 3
        /// when VIP is too low or VipInfo is null. Coins are checked before VIP, and the first
        /// failing entry decides. For example, limitMin 1000, limitMax 0 and coin 500 give 1.
        /// </summary>
        public static int checkCanEnterRoom2(Player p, RoomType room)
        {
            for (int i = 0; i < room.LimitCoin.Count; ++i)
            {
                // An entry with both limits at zero is skipped. A zero on only one side means that
                // side has no bound.
                if (room.LimitCoin[i].limitMin == 0
                    && room.LimitCoin[i].limitMax == 0)
                {
                    continue;
                }

                int type = room.LimitCoin[i].type;
                long coin = p.GetCoin(type);
                if (room.LimitCoin[i].limitMin > 0 && coin < room.LimitCoin[i].limitMin)
                {
                    return 1;
                }
                if (room.LimitCoin[i].limitMax > 0 && coin > room.LimitCoin[i].limitMax)
                {
                    return 2;
                }
            }
            // VIP等级不足
            if (room.Limit_Level > 0)
            {
                if (p.VipInfo == null)
                {
                    return 3;
                }
                if (p.VipInfo.VipLevel < room.Limit_Level)
                {
                    return 3;
                }
            }
            return 0;
        }

        /// <summary>
        /// 检测是否能进入场次
        /// </summary>
        /// <param name="p"></param>
        /// <param name="room"></param>
        /// <param name="IsSafeBox">是否检测保险柜里的钻石,只有在房间里检测</param>
        /// <returns></returns>
        public static bool checkCanEnterRoom(Player p, RoomType room, bool IsSafeBox)
        {
            // VIP等级不足
            if (room.Limit_Level > 0)
            {
                // Any room with Limit_Level above zero turns away a player whose VipInfo is null.
                if (p.VipInfo == null)
                {
                    return false;
                }
                if (p.VipInfo.VipLevel < room.Limit_Level)
                {
                    return false;
                }
            }
			 // 金币是否足够
            for (int i = 0; i < room.LimitCoin.Count; ++i)
            {
                if (room.LimitCoin[i].limitMin == 0
                    && room.LimitCoin[i].limitMax == 0)
                {
                    continue;
                }

                int type = room.LimitCoin[i].type;
                long coin = p.GetCoin(type);

                //保险柜（只有房间内会操作所以只有房间内会判断）
                if (IsSafeBox && type == 0)
                {

                    // With the safe box included, the type 0 balance plus the type 2 balance is
                    // compared with limitMin. Falling short only sets UIFrmSystem.Self.isDibao to
                    // false; the checks below still use the type 0 balance alone.
                    long tmpC = coin + p.GetCoin(2);
                    if (room.LimitCoin[i].limitMin > 0 && tmpC < room.LimitCoin[i].limitMin
                        && room.LimitCoin[i].limitMin > 0 && tmpC < room.LimitCoin[i].limitMin)
                    { 
                        UIFrmSystem.Self.isDibao = false;
                    }
                }



                // For the room whose RoomIndex equals RoomList.Count, a type 0 entry is skipped
                // when coin exceeds limitMin times DiJin. For example, limitMin 100, DiJin 50 and
                // coin 6000, which is above 5000, skip the entry even if limitMax is exceeded.
                if (type == 0 && room.RoomIndex == RoomList.Count 
                    && room.LimitCoin[i].limitMin * room.DiJin < coin)
                {
                    continue;
                }
              
                if (room.LimitCoin[i].limitMin > 0 && coin < room.LimitCoin[i].limitMin
                    || room.LimitCoin[i].limitMax > 0 && coin > room.LimitCoin[i].limitMax)
                {
                    // In that same room a type 1 balance outside its range is ignored. Any other
                    // failing entry returns false.
                    if (type == 1 && room.RoomIndex == RoomList.Count)
                        continue;
                    else
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 检测玩家是否能在此场次玩游戏
        /// </summary>
        /// <param name="p"></param>
        /// <param name="room"></param>
        /// <returns></returns>
        public static bool checkCanPlayGame(Player p, RoomType room)
        {
            // VIP等级不足
            if (room.Limit_Level > 0)
            {
                if (p.VipInfo == null)
                {
                    return false;
                }
                if (p.VipInfo.VipLevel < room.Limit_Level)
                {
                    return false;
                }
            }
            // 金币是否足够
            for (int i = 0; i < room.LimitCoin.Count; ++i)
            {
                if (room.LimitCoin[i].limitMin == 0
                    && room.LimitCoin[i].limitMax == 0)
                {
                    continue;
                }

                int type = room.LimitCoin[i].type;
                long coin = p.GetCoin(type);
                // Only the lower bound is checked here, so a balance above limitMax can still
                // play. The same exception for type 1 in the room whose RoomIndex equals
                // RoomList.Count applies.
                if (room.LimitCoin[i].limitMin > 0 && coin < room.LimitCoin[i].limitMin)
                {
                    if (type == 1 && room.RoomIndex == RoomList.Count)
                        continue;
                    else
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 获取进场条件描述
        /// </summary>
        /// <param name="room"></param>
        /// <returns></returns>
        public static string GetLimitDesc(RoomType room)
        {
            string desc = string.Empty;
            if (room.Limit_Level > 0)
            {
                // The VIP text comes first, and each coin entry is then appended with no
                // separator.
                desc += ConstString.Constring.strVipRank + room.Limit_Level.ToString() + ConstString.Constring.strYiShang;
            }
            for (int i = 0; i < room.LimitCoin.Count; ++i)
            {
                if (room.LimitCoin[i].limitMin == 0
                    && room.LimitCoin[i].limitMax == 0)
                {
                    continue;
                }
                string coinType;
                if (room.LimitCoin[i].limitMax > 0)
                {
                    // ConstString.CoinName is indexed by the entry's coin type, so it needs a name
                    // for every type used in LimitCoin.
                    coinType = ConstString.CoinName[room.LimitCoin[i].type];
                    // 如果房间倍数不是1，记录进入房间的条件需要 乘以 房间倍数
                    // 这样提示文字才不会是错误的
                    desc += GetCoinNumStr(room.LimitCoin[i].limitMin 
                        * room.RoomPower)
                        + "-" + GetCoinNumStr(room.LimitCoin[i].limitMax 
                        * room.RoomPower) + coinType;
                }
                else
                {
                    coinType = ConstString.CoinName[room.LimitCoin[i].type];
                    desc += GetCoinNumStr(room.LimitCoin[i].limitMin 
                        * room.RoomPower) + coinType;
                }
            }
            return desc;
        }

        /// <summary>
        /// 获取房间底金描述
        /// </summary>
        /// <param name="room"></param>
        /// <returns></returns>
        public static string GetRoomDiJingDes(RoomType room)
        {
            string desc = string.Empty;
            string coinType = string.Empty;
            // Coin type 0 uses ConstString.Constring.strJin instead of CoinName[0]. A space
            // separates the amount from the name.
            if (room.CoinType == 0)
            {
                coinType = ConstString.Constring.strJin;
            }
            else
            {
                coinType = ConstString.CoinName[room.CoinType];
            }
            desc = GetCoinNumStr(room.DiJin) + " " + coinType;
            return desc;
        }

        /// <summary>
        /// 当钻石为负数时跳过此提示
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private static string GetCoinNumStr(long num)
        {
            string retString = string.Empty;
            long tmpNum = num;

            // The amount is split largest unit first, each step working on what is left. For
            // example, 123456789 becomes "1" + coinScale[8] + "2345" + coinScale[4] + "6" +
            // coinScale[3] + "789". Exactly 10000 gives "1" + coinScale[4] with no trailing
            // digits.
            if (tmpNum >= 100000000)
            {
                long shengde = tmpNum / 100000000;
                retString = retString + shengde + ConstString.coinScale[8];
                tmpNum -= shengde * 100000000;
            }

            if (tmpNum >= 10000)
            {
                long shengde = tmpNum / 10000;
                retString = retString + shengde + ConstString.coinScale[4];
                tmpNum -= shengde * 10000;
            }

            if (tmpNum >= 1000)
            {
                long shengde = tmpNum / 1000;
                retString = retString + shengde + ConstString.coinScale[3];
                tmpNum -= shengde * 1000;
            }
            if (tmpNum > 0)
            {
                retString += tmpNum.ToString();
            }
            // Zero would otherwise produce an empty string. A negative amount fails every branch
            // and still returns empty.
            if (num==0)
            {
                retString = "0";
            }
            return retString;
        }

        //rlease,清除数据
        public static void Clear()
        {
            // The VIP room list, the reward, hong, rank and ad lists and the other static fields
            // keep their contents.
            RoomList.Clear();
            currRoomInfo = new CurrRoomInfo();
        }




        /// <summary>
        /// 获取房间提示
        /// </summary>
        /// <param name="room"></param>
        /// <returns></returns>
        public static string GetRoomTip(Player p, RoomType room)
        {
            string desc = string.Empty;
            // Uses the check without the safe box: roomDesc1 when the player may enter, roomDesc2
            // otherwise.
            if (checkCanEnterRoom(p, room))
            {
                desc = room.roomDesc1;
            }
            else
            {
                desc = room.roomDesc2;
            }

            return desc;
        }



        /// <summary>
        /// 获取当前房间类型
        /// </summary>
        /// <returns></returns>
        public static RoomType GetCurrRoomType()
        {
            // Rooms are matched by their RoomIndex field, not by list position. The unmatched
            // value -1 returns null unless some room has RoomIndex -1.
            int roomindex = (int)currRoomInfo.roomIndex;
            for (int i = 0; i < RoomList.Count; ++i)
            {
                if (RoomList[i].RoomIndex == roomindex)
                {
                    return RoomList[i];
                }
            }
            return null;
        }

        public static RoomType GetRoomTypeByRoomIndex(int roomindex)
        {
            for (int i = 0; i < RoomList.Count; ++i)
            {
                if (RoomList[i].RoomIndex == (int)roomindex)
                {
                    return RoomList[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the list position, or -1 when no room has that RoomIndex. A position and a
        /// RoomIndex can differ for the same room.
        /// </summary>
        public static int GetIndesByRoomIndex(int roomindex)
        {
            for (int i = 0; i < RoomList.Count; ++i)
            {
                if (RoomList[i].RoomIndex == (int)roomindex)
                {
                    return i;
                }
            }
            return -1;
        }
    }
 
  /// <summary>
  /// One room type as the Room checks read it: Limit_Level and LimitCoin gate entry, DiJin and
  /// RoomPower scale amounts, and RoomIndex identifies the room.
  /// </summary>
  public class RoomType
    {
        public int RoomIndex;    //索引号
        public int RoomId;       //服务器端RoomId
        public byte roomtype = 0; //1 练习场 2 比赛场
        public int CoinType;     //货币类型
        public string RoomName;  //显示名字

        public long DiJin;       //底金
        public int CurrNum;
        public int RoomPower;     //房间倍数
        public int max_Dijing=1;


        public bool IsCreate;    //是否可以创建
        public byte IsFengDing;  //是否封顶：为0即为不封顶
        public byte RoomState;  //房间状态：为0即为开启，为1即为暂时关闭
        public int Limit_Level;  //进房间要求VIP等级

        public int Peoplenum;  //人数

        public string roomDesc1 = string.Empty;
        public string roomDesc2 = string.Empty;
        public string roomDesc3 = string.Empty;

        /// <summary>
        /// Each entry is checked on its own against the player's balance of that entry's coin type.
        /// </summary>
        public List<Limit_RoomCoin> LimitCoin = new List<Limit_RoomCoin>();

        public RoomType()
        {
            
        }
    }
 
   /// <summary>
   /// One coin rule for a room. type selects the balance passed to Player.GetCoin and the name in
   /// ConstString.CoinName, and a limit of zero means no bound on that side.
   /// </summary>
   public  class Limit_RoomCoin
    {
        public byte type;
        public int limitMin;
        public int limitMax;
    }

   /// <summary>
   /// checkCanCreateDesk reads coin from the entry at position roomNum - 1 in Room.vipRoomList.
   /// </summary>
   public class Vip_RoomInfo
   {
       public byte type;
       public int num;
       public int coin;
   }

   /// <summary>
   /// The room the player is in. GetCurrRoomType looks up roomIndex against RoomType.RoomIndex.
   /// </summary>
   public class CurrRoomInfo
   {
       public byte matchType;
       public int roomIndex=-1;//-1为未匹配
       public int bsIndex;
       public int matchId;
       public byte coinType;
       public int diJin;
       public byte IsInMatch;
   }
 
  /// <summary>
  /// A record of string fields plus a loaded Texture2D picture.
  /// </summary>
  public class Tuijian
    {
        public string game_id;
        public string type;
        public string name;
        public string link;
        public string visable;
        public Texture2D pic;
        public string fexe;
        public string act;
        public string button_type;
    }
  /// <summary>
  /// One sent hong entry. Room.FaHong, Room.YiSHong and Room.DQHong each hold a list of these.
  /// </summary>
  public class Fa_Hong
    {
	  public int Hong_index = 0;    //红包索引
	  public   int Hong_WChai_num ; //发红包可拆包人数
	  public   int Hong_F_num=0;  //可发钻石数
	  public   int Hong_Bitem=0; //包个数
	  public   int Hong_Gitme =0; //几等奖包个数
	  public  long Hong_moneg=0;//所发红包钻石数
	  public  long U_Hong_mong=0;  // 已得钻石数
	  public   int Hong_state =0; //状态`0:红包正在进行中`,`1.已抢完`,`2.时间已过期
	  public   int UID=0;
	  public   int U_index=0;
	  public   int Socek_index = 0;
	  public  string U_Nike ; // 昵称
	  public int RoomType;  // 1.推流位进入 2.房间内发红包 3.赚钱接口
  
  }
 /// <summary>
 /// One entry of Room.signin_reward. month_day_len sits beside the month_day array as a separate
 /// field.
 /// </summary>
 public class Day_signin_reward
    {
	  public string[] month_day;
	  public int month_day_len;
	  public int continue_day=0;
	  public int total =0;
	  public int reward =0;  
  }
 /// <summary>
 /// One entry of Room.shopBuy, pairing a shop item with a coin value.
 /// </summary>
 public class Shopbug
    {
	  public int ShopItem  =0;
    public int CoinVal = 0;

  }
 /// <summary>
 /// One opened hong entry, held in Room.Hong. It has the same hong, state and sender fields as
 /// Fa_Hong.
 /// </summary>
 public class Chai_Hong
    {
	  public int UID =0;
    public int U_index = 0;
    public int Socek_index = 0;
    public int Hong_Index;
	  public int Hong_state =0;
    public int Hong_Bitem = 0;
    public int Hong_Gitme = 0;
    public long Hong_moneg = 0;
   public string U_Nike;
  }

/// <summary>
/// A record whose values are all kept as strings.
/// </summary>
public class BankJIluRoom
    {
	  public string bmoney;
          public string amoney;
	  public string opt;
	  public string btime;
	
 }
 
 /// <summary>
 /// Another record whose values are all kept as strings.
 /// </summary>
 public class BankChongJIluRoom
    {
    public string val;
    public string sp;
	  public string cval;
	  public string dtime;
	
 }
