/*
 * Builds HTTP GET requests for device registration, analytics events, order creation, order and
 * payment queries and code redemption, sends each from a Unity coroutine with WWW, and turns the
 * flat JSON-like reply into a Hashtable that chooses which UtilsShare callback runs. Public entry
 * methods store their arguments in private fields and start one of seven coroutines. Four of them
 * sort name/value pairs by key, join them as a query string, append an MD5 sign, escape spaces and
 * plus signs, and yield on the download; the other three build their URL directly. The data value
 * that TestPost saves is read later as guid or uuid by other requests, so registration through
 * initData has to come first. Awake publishes the instance through a static field that GetHttpUUID
 * returns and OnDestroy clears.
 */
using System.Security.Cryptography;
using System.Text;
using System;

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security;

public class httpGetUUIDCS : MonoBehaviour {
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so GetHttpUUID returns null before the component
    /// wakes or after it is destroyed. With several instances, the last one to wake is the one
    /// returned, and destroying any of them clears it.
    /// </summary>
    private static httpGetUUIDCS http_md;
    /// <summary>
    /// Overwritten with the raw response body by every coroutine whose download succeeds, so it
    /// holds whichever reply arrived last, whatever request sent it.
    /// </summary>
    public string str_response = string.Empty;
    /// <summary>
    /// Being public, Unity serializes it, so a value set in the Inspector replaces this
    /// initializer. It is appended to the signing input in TestPost, setTestPostText and setBuyMsg;
    /// setBuySDKUrlPost and setBuyOrderIdPost sign without it.
    /// </summary>
    public string url_md5_key = "YOUR_SIGN_KEY";
    /// <summary>
    /// These three are set together by setUrlString and sent as the other, action and scene
    /// parameters of setTestPostText.
    /// </summary>
    private string http_other_string;
    private string http_action_string;
    private string http_scene_string;
    /// <summary>
    /// Set by setInputMsg and escaped into the gcode parameter of setInputPopMsg.
    /// </summary>
    private string input_pop_code;
    /// <summary>
    /// Shared by setSessionMsg and getBuySDKUrl. Each coroutine reads it before its first yield,
    /// and StartCoroutine runs up to that yield at once, so a later call that overwrites it does
    /// not change a request already sent.
    /// </summary>
    private string session_id;

    /// <summary>
    /// Order fields, all filled by getBuyOrderID before setBuyOrderIdPost reads them. xs_gameDesc
    /// is also read by setBuySDKUrlPost after its reply arrives, so it reflects the latest
    /// getBuyOrderID call at that moment.
    /// </summary>
    private string xs_gid = string.Empty;
    private string xs_channel = "YOUR_CHANNEL";
    private string xs_uuid = string.Empty;
    private string xs_pmid = string.Empty;
    private string xs_amt = string.Empty;
    private string xs_gameDesc = string.Empty;
    private string xs_goodsCode = string.Empty;

    /// <summary>
    /// Returns the instance registered in Awake, or null if none has woken or the registered one
    /// was destroyed.
    /// </summary>
    public static httpGetUUIDCS GetHttpUUID()
    {
        return http_md;
    }
    public httpGetUUIDCS()
    { }
    /// <summary>
    /// Hashes the ASCII bytes of input and writes each of the 16 digest bytes as two uppercase hex
    /// digits, giving 32 characters. Characters outside ASCII reach the hash as '?' through
    /// Encoding.ASCII. Callers that need lowercase call ToLower on the result.
    /// </summary>
    public string Md5Sum(string input)
    {
        MD5 md5 = System.Security.Cryptography.MD5.Create();
        byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
        byte[] hash = md5.ComputeHash(inputBytes);
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            // X2 pads each byte to two digits, so byte 10 becomes 0A and the output length stays
            // fixed.
            sb.Append(hash[i].ToString("X2"));
        }
        return sb.ToString();
    }
    /// <summary>
    /// Queries the order whose number is in session_id. On a code 200 reply it acts on the status:
    /// 0 reports goodsCode through yidongReturnMsg, 1 drops the order, and 2 calls returnBuyWait.
    /// Codes 401, 500 and any other code drop the order.
    /// </summary>
    IEnumerator setBuySDKUrlPost()
    {
        string url = "http://203.0.113.10/game_sdk_api/comm/order/query.do";

        // The only parameter is orderno, so the sort below leaves the list unchanged, and the sign
        // is the MD5 of the single string orderno= followed by session_id.
        List<httpNameValues> temp_http_url = new List<httpNameValues>();
        {
            {
                httpNameValues http_orderno;
                http_orderno.key_name = "orderno";
                http_orderno.value_string = session_id;
                temp_http_url.Add(http_orderno);
            }
        }

        {
            // Exchange sort by key in ordinal char order. Every later entry j is compared with
            // position i and swapped in when it is smaller, after which the i and j copies are
            // refreshed so later comparisons use the new occupant. When one key is a prefix of the
            // other the shorter sorts first, e.g. ab before abc; equal keys are never swapped.
            for (int i = 0; i < temp_http_url.Count; i++)
            {
                httpNameValues temp_http_i = temp_http_url[i];
                char[] temp_http_name_i = temp_http_i.key_name.ToCharArray();
                for (int j = i + 1; j < temp_http_url.Count; j++)
                {
                    httpNameValues temp_http_j = temp_http_url[j];
                    char[] temp_http_name_j = temp_http_j.key_name.ToCharArray();
                    for (int t = 0; t < temp_http_name_i.Length && t < temp_http_name_j.Length; t++)
                    {
                        if (temp_http_name_i[t] > temp_http_name_j[t])
                        {
                            temp_http_url[i] = temp_http_url[j];
                            temp_http_url[j] = temp_http_i;
                            temp_http_i = temp_http_url[i];
                            temp_http_name_i = temp_http_i.key_name.ToCharArray();
                            temp_http_j = temp_http_url[j];
                            temp_http_name_j = temp_http_j.key_name.ToCharArray();
                            break;
                        }
                        else if (temp_http_name_i[t] < temp_http_name_j[t])
                        {
                            break;
                        }
                        else if (t == temp_http_name_i.Length - 1 || t == temp_http_name_j.Length - 1)
                        {
                            if (temp_http_name_i.Length > temp_http_name_j.Length)
                            {
                                temp_http_url[i] = temp_http_url[j];
                                temp_http_url[j] = temp_http_i;
                                temp_http_i = temp_http_url[i];
                                temp_http_name_i = temp_http_i.key_name.ToCharArray();
                                temp_http_j = temp_http_url[j];
                                temp_http_name_j = temp_http_j.key_name.ToCharArray();
                                break;
                            }
                        }
                    }
                }

            }
        }


        // Joins the sorted pairs as key=value separated by &, without escaping values; this exact
        // string is what gets hashed.
        StringBuilder str_params = new StringBuilder();
        {
            for (int i = 0; i < temp_http_url.Count; i++)
            {
                httpNameValues om = temp_http_url[i];
                if (i > 0)
                {
                    str_params.Append("&");
                }
                str_params.Append(om.key_name).Append("=").Append(om.value_string);
            }
        }


        StringBuilder str_params_url = new StringBuilder();
        string temp_md5 = str_params.ToString();

        // Here the sign covers only the parameter string, with no key appended.
        temp_md5 = Md5Sum(temp_md5);

        str_params_url.Append(url).Append("?").Append(str_params);
        // Md5Sum returns uppercase hex, so the sign is lowercased before it is appended.
        str_params_url.Append("&sign=").Append(temp_md5.ToLower());

        // Spaces anywhere in the finished URL, the base included, become %20 by splitting on ' '
        // and rejoining; e.g. a b c splits into three parts and rejoins as a%20b%20c. This runs
        // after signing, so the hash is over the unescaped values.
        string[] temp_list_url = str_params_url.ToString().Split(' ');
        str_params_url.Remove(0, str_params_url.Length);
        str_params_url.Append(temp_list_url[0]);

        if (temp_list_url.Length > 1)
        {
            for (int i = 1; i < temp_list_url.Length; i++)
            {
                str_params_url.Append("%20");
                str_params_url.Append(temp_list_url[i]);
            }
        }

        // The same split-and-rejoin turns '+' into %2B so the server does not read it as an
        // encoded space; e.g. 1+2 becomes 1%2B2. It runs after the space pass, so the %20 inserted
        // there are left alone.
        temp_list_url = str_params_url.ToString().Split('+');
        str_params_url.Remove(0, str_params_url.Length);
        str_params_url.Append(temp_list_url[0]);

        if (temp_list_url.Length > 1)
        {
            for (int i = 1; i < temp_list_url.Length; i++)
            {
                str_params_url.Append("%2B");
                str_params_url.Append(temp_list_url[i]);
            }
        }

        WWW www_instance = new WWW(str_params_url.ToString());
        str_params_url.Remove(0, str_params_url.Length);
        str_params.Remove(0, str_params.Length);
        temp_http_url.Clear();

        // Suspends the coroutine until the download finishes. When WWW reports an error, only the
        // error text is logged and no UtilsShare callback runs.
        yield return www_instance;
        if (www_instance.error != null)
        {
            Debug.Log(www_instance.error);
        }
        else
        {
            str_response = www_instance.text;
            string str = www_instance.text;

			// The reply is flattened rather than parsed: single quotes and braces are removed, so
			// nesting is lost and only a flat key:value list reads correctly. For example
			// {"code":"200","status":"0"} becomes "code":"200","status":"0".
			str = str.Replace("'", string.Empty);
			str = str.Replace("{", string.Empty);
			str = str.Replace("}", string.Empty);
			string strTemp = string.Empty;
			Hashtable ta = new Hashtable();
			// Each comma piece is split on ':' and only the text before the first colon and the
			// text between the first and second colon are kept, so a value that contains a colon
			// is cut at it.
			for (int i = 0; i < str.Split(',').Length; i++)
			{
				strTemp = str.Split(',')[i].ToString();
				string temp_key = strTemp.Split(':')[0];
				string temp_value = strTemp.Split(':')[1];

				// Splitting on double quotes and concatenating the parts removes every quote, so
				// "code" becomes code.
				string[] temp_key_arr = temp_key.Split('"');
				temp_key = string.Empty;
				if (temp_key_arr.Length > 0)
				{
					for (int j = 0; j < temp_key_arr.Length; j++)
					{
						temp_key += temp_key_arr[j];
					}
				}

				string[] temp_value_arr = temp_value.Split('"');
				temp_value = string.Empty;
				if (temp_value_arr.Length > 0)
				{
					for (int j = 0; j < temp_value_arr.Length; j++)
					{
						temp_value += temp_value_arr[j];
					}
				}

				// Pairs with an empty key or value are skipped, so a field like "msg":"" never
				// reaches the table. Hashtable.Add expects each kept key to appear only once in
				// the reply.
				if (temp_key.Length > 0 && temp_value.Length > 0)
				{
					ta.Add(temp_key, temp_value);
				}
			}

			// Without a code key nothing else happens. The code and status values are read with
			// int.Parse, so they must be integer text.
			if (ta.Contains("code"))
			{
				string temp_string_valuer = (string)ta["code"];
				// When orderno is absent the Hashtable returns null, and the length checks below
				// test for that null.
				string temp_orderno = (string)ta["orderno"];
				int key_value_string = int.Parse(temp_string_valuer);
				switch (key_value_string)
				{
					case 200:
						string temp_Status = (string)ta["status"];
						int key_Status_string = int.Parse(temp_Status);
                        switch (key_Status_string)
                        {
                            case 0:
                                {
                                    // Order numbers of five characters or fewer are not looked up
                                    // or removed.
                                    if (temp_orderno != null && temp_orderno.Length > 5)
                                    {
                                        // Only an order number accepted by isOrderNoSessionID is
                                        // removed and reported.
                                        if (UtilsShare.GetUtils().isOrderNoSessionID(temp_orderno))
                                        {
                                            UtilsShare.GetUtils().deletSessionIDList((string)ta["orderno"]);
                                            // The description comes from xs_gameDesc as it stands
                                            // when this reply arrives, not from the reply.
                                            UtilsShare.GetUtils().yidongReturnMsg((string)ta["goodsCode"], xs_gameDesc);
                                        }
                                    }
                                }
                                break;
                            // Status 1 is handled like codes 401, 500 and the default below: the
                            // order number is removed from the session list, and
                            // deletBuyOrderIDSDK runs even when orderno is short or missing.
                            case 1:
                                {
                                    if (temp_orderno != null && temp_orderno.Length > 5)
                                    {
                                        UtilsShare.GetUtils().deletSessionIDList((string)ta["orderno"]);
                                    }
                                    UtilsShare.GetUtils().deletBuyOrderIDSDK();
                                }
                                break;
                            // Status 2 calls returnBuyWait first, then passes the order number
                            // with 200 to deletTimeSessionIDList. Any other status value does
                            // nothing.
                            case 2:
                                {
                                    UtilsShare.GetUtils().returnBuyWait();
                                    if (temp_orderno != null && temp_orderno.Length > 5)
                                    {
                                        UtilsShare.GetUtils().deletTimeSessionIDList((string)ta["orderno"], 200);
                                    }
                                }
                                break;
                            default: break;
                        }
						break;
					case 401:
						{
							if (temp_orderno != null && temp_orderno.Length > 5)
							{
								UtilsShare.GetUtils().deletSessionIDList((string)ta["orderno"]);
							}
							UtilsShare.GetUtils().deletBuyOrderIDSDK();
						}
						break;
					case 500:
						{
							if (temp_orderno != null && temp_orderno.Length > 5)
							{
								UtilsShare.GetUtils().deletSessionIDList((string)ta["orderno"]);
							}
							UtilsShare.GetUtils().deletBuyOrderIDSDK();
						}
						break;
					default:
						{
							if (temp_orderno != null && temp_orderno.Length > 5)
							{
								UtilsShare.GetUtils().deletSessionIDList((string)ta["orderno"]);
							}
							UtilsShare.GetUtils().deletBuyOrderIDSDK();
						}
						break;
				}
			}
			ta.Clear();
        }
    }

    /// <summary>
    /// Asks the server for a new order built from the xs_ fields and the saved data value. On code
    /// 200 it hands the returned orderno and notify_url to shopBuyOrderIDSDK; any other code calls
    /// overBuyOrderIDSDK.
    /// </summary>
    IEnumerator setBuyOrderIdPost()
    {
        string url = "http://203.0.113.10/game_sdk_api/comm/order/get.do";

        List<httpNameValues> temp_http_url = new List<httpNameValues>();
        {
            {
                httpNameValues http_channel;
                http_channel.key_name = "channel";
                http_channel.value_string = xs_channel;
                temp_http_url.Add(http_channel);
            }

            {
                httpNameValues http_pmid;
                http_pmid.key_name = "pmid";
                http_pmid.value_string = xs_pmid;
                temp_http_url.Add(http_pmid);
            }

            {
                httpNameValues http_guid;
                http_guid.key_name = "guid";
                // guid is the value TestPost saved under data, so registration must have happened
                // before an order is requested.
                http_guid.value_string = UtilsShare.GetUtils().getStringSave("data");
                temp_http_url.Add(http_guid);
            }

            {
                httpNameValues http_goodsCode;
                http_goodsCode.key_name = "goodsCode";
                http_goodsCode.value_string = xs_goodsCode;
                temp_http_url.Add(http_goodsCode);
            }

            {
                httpNameValues http_gid;
                http_gid.key_name = "gid";
                http_gid.value_string = xs_gid;
                temp_http_url.Add(http_gid);
            }

            {
                httpNameValues http_amt;
                http_amt.key_name = "amt";
                http_amt.value_string = xs_amt;
                temp_http_url.Add(http_amt);
            }

            {
                httpNameValues http_gameDesc;
                http_gameDesc.key_name = "gameDesc";
                http_gameDesc.value_string = xs_gameDesc;
                temp_http_url.Add(http_gameDesc);
            }
        }

        //排序
        {
            // With keys channel, pmid, guid, goodsCode, gid, amt and gameDesc, the sort yields
            // amt, channel, gameDesc, gid, goodsCode, guid, pmid. goodsCode precedes guid because
            // o sorts before u at index 1.
            for (int i = 0; i < temp_http_url.Count; i++)
            {
                httpNameValues temp_http_i = temp_http_url[i];
                char[] temp_http_name_i = temp_http_i.key_name.ToCharArray();
                for (int j = i + 1; j < temp_http_url.Count; j++)
                {
                    httpNameValues temp_http_j = temp_http_url[j];
                    char[] temp_http_name_j = temp_http_j.key_name.ToCharArray();
                    for (int t = 0; t < temp_http_name_i.Length && t < temp_http_name_j.Length; t++)
                    {
                        if (temp_http_name_i[t] > temp_http_name_j[t])
                        {
                            temp_http_url[i] = temp_http_url[j];
                            temp_http_url[j] = temp_http_i;
                            temp_http_i = temp_http_url[i];
                            temp_http_name_i = temp_http_i.key_name.ToCharArray();
                            temp_http_j = temp_http_url[j];
                            temp_http_name_j = temp_http_j.key_name.ToCharArray();
                            break;
                        }
                        else if (temp_http_name_i[t] < temp_http_name_j[t])
                        {
                            break;
                        }
                        else if (t == temp_http_name_i.Length - 1 || t == temp_http_name_j.Length - 1)
                        {
                            if (temp_http_name_i.Length > temp_http_name_j.Length)
                            {
                                temp_http_url[i] = temp_http_url[j];
                                temp_http_url[j] = temp_http_i;
                                temp_http_i = temp_http_url[i];
                                temp_http_name_i = temp_http_i.key_name.ToCharArray();
                                temp_http_j = temp_http_url[j];
                                temp_http_name_j = temp_http_j.key_name.ToCharArray();
                                break;
                            }
                        }
                    }
                }

            }
        }

        StringBuilder str_params = new StringBuilder();
        {
            for (int i = 0; i < temp_http_url.Count; i++)
            {
                httpNameValues om = temp_http_url[i];
                if (i > 0)
                {
                    str_params.Append("&");
                }
                str_params.Append(om.key_name).Append("=").Append(om.value_string);
            }
        }


        StringBuilder str_params_url = new StringBuilder();
        string temp_md5 = str_params.ToString();

        // As in setBuySDKUrlPost, the sign is the MD5 of the bare parameter string, without
        // url_md5_key.
        temp_md5 = Md5Sum(temp_md5);

        str_params_url.Append(url).Append("?").Append(str_params);
        str_params_url.Append("&sign=").Append(temp_md5.ToLower());

        string[] temp_list_url = str_params_url.ToString().Split(' ');
        str_params_url.Remove(0, str_params_url.Length);
        str_params_url.Append(temp_list_url[0]);

        if (temp_list_url.Length > 1)
        {
            for (int i = 1; i < temp_list_url.Length; i++)
            {
                str_params_url.Append("%20");
                str_params_url.Append(temp_list_url[i]);
            }
        }

        temp_list_url = str_params_url.ToString().Split('+');
        str_params_url.Remove(0, str_params_url.Length);
        str_params_url.Append(temp_list_url[0]);

        if (temp_list_url.Length > 1)
        {
            for (int i = 1; i < temp_list_url.Length; i++)
            {
                str_params_url.Append("%2B");
                str_params_url.Append(temp_list_url[i]);
            }
        }

        WWW www_instance = new WWW(str_params_url.ToString());
        str_params_url.Remove(0, str_params_url.Length);
        str_params.Remove(0, str_params.Length);
        temp_http_url.Clear();

        // On error only the message is logged, so neither shopBuyOrderIDSDK nor overBuyOrderIDSDK
        // is called.
        yield return www_instance;
        if (www_instance.error != null)
        {
            Debug.Log(www_instance.error);
        }
        else
        {
            str_response = www_instance.text;
            string str = www_instance.text;

            str = str.Replace("'", string.Empty);
            str = str.Replace("{", string.Empty);
            str = str.Replace("}", string.Empty);

            string strTemp = string.Empty;
            Hashtable ta = new Hashtable();
            for (int i = 0; i < str.Split(',').Length; i++)
            {
                strTemp = str.Split(',')[i].ToString();
                // Unlike the other parsers, every part after the first colon is rejoined with ':',
                // so a value keeps its own colons; e.g. the piece notify_url:a:b:c yields the
                // value a:b:c.
                string[] temp_gaoda_key = strTemp.Split(':');
                string temp_key = temp_gaoda_key[0];
                string temp_value = string.Empty;
                for (int j = 1; j < temp_gaoda_key.Length; j++)
                {
                    if (j > 1)
                    {
                        temp_value += ":";
                    }
                    temp_value += temp_gaoda_key[j];
                }

                string[] temp_key_arr = temp_key.Split('"');
                temp_key = string.Empty;
                if (temp_key_arr.Length > 0)
                {
                    for (int j = 0; j < temp_key_arr.Length; j++)
                    {
                        temp_key += temp_key_arr[j];
                    }
                }

                string[] temp_value_arr = temp_value.Split('"');
                temp_value = string.Empty;
                if (temp_value_arr.Length > 0)
                {
                    for (int j = 0; j < temp_value_arr.Length; j++)
                    {
                        temp_value += temp_value_arr[j];
                    }
                }

                if (temp_key.Length > 0 && temp_value.Length > 0)
                {
                    ta.Add(temp_key, temp_value);
                }
            }

            // A reply without code calls neither callback.
            if (ta.Contains("code"))
            {
                string temp_string_valuer = (string)ta["code"];
                int key_value_string = int.Parse(temp_string_valuer);
                switch (key_value_string)
                {
                    case 200:
                        {
                            // Prefixing string.Empty turns a missing orderno or notify_url, which
                            // the cast yields as null, into an empty string before the callback.
                            string temp_string_orderno = string.Empty + (string)ta["orderno"];
                            string temp_string_notify_url = string.Empty + (string)ta["notify_url"];
                            UtilsShare.GetUtils().shopBuyOrderIDSDK(temp_string_orderno,temp_string_notify_url);
                        }
                        break;
                    default:
                        {
                            UtilsShare.GetUtils().overBuyOrderIDSDK();
                        }
                        break;
                }
            }
            ta.Clear();
        }
    }

    /// <summary>
    /// Registers the device by sending model, identifiers, MAC values, screen size and a
    /// millisecond timestamp. It stores the returned data value, which later requests send as guid
    /// or uuid.
    /// </summary>
    IEnumerator TestPost()
    {
        string url = "http://terminal.example/v2/uuid";


        List<httpNameValues> temp_http_url = new List<httpNameValues>();
        {
            {
                httpNameValues http_time;
                http_time.key_name = "time";

                // Milliseconds since the Unix epoch in UTC; for example, 1.5 seconds after the
                // epoch gives 1500.
                long temp_time_long = (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalMilliseconds;
                http_time.value_string = string.Empty + temp_time_long;
                temp_http_url.Add(http_time);
            }
            {
                httpNameValues http_model;
                http_model.key_name = "model";
                http_model.value_string = string.Empty + SystemInfo.deviceModel;
                temp_http_url.Add(http_model);
            }
            {
                httpNameValues http_channel;
                http_channel.key_name = "channel";
                http_channel.value_string = "YOUR_CHANNEL_ID";
                temp_http_url.Add(http_channel);
            }
            {
                httpNameValues http_device;
                http_device.key_name = "device";
                http_device.value_string = string.Empty + SystemInfo.deviceUniqueIdentifier;
                temp_http_url.Add(http_device);
            }
            {
                httpNameValues http_cmac;
                http_cmac.key_name = "cmac";

                // Colons in the MAC from UtilsShare become dashes, e.g. aa:bb becomes aa-bb, and
                // this converted form is also saved under cmac.
                string cmac_temp = UtilsShare.GetUtils().gaoda_mac_id;
                cmac_temp = cmac_temp.Replace(":", "-");
                http_cmac.value_string = cmac_temp;
                temp_http_url.Add(http_cmac);

                UtilsShare.GetUtils().setStringSave("cmac", cmac_temp);
            }

            {
                httpNameValues http_sysver;
                http_sysver.key_name = "sysver";
                http_sysver.value_string = "YOUR_CHANNEL_ID";
                temp_http_url.Add(http_sysver);
            }
            {
                httpNameValues http_wmac; //wifi mac
                http_wmac.key_name = "wmac";
                // wmac is read from the value saved under gaoda_Cmac, a different key from the
                // cmac saved just above.
                http_wmac.value_string = UtilsShare.GetUtils().getStringSave("gaoda_Cmac");
                temp_http_url.Add(http_wmac);
            }
            {
                httpNameValues http_sysid;
                http_sysid.key_name = "sysid";
                http_sysid.value_string = string.Empty + SystemInfo.graphicsDeviceID;
                temp_http_url.Add(http_sysid);
            }
            {
                httpNameValues http_height;
                http_height.key_name = "height";
                http_height.value_string = string.Empty + Screen.height;
                temp_http_url.Add(http_height);
            }
            {
                httpNameValues http_width;
                http_width.key_name = "width";
                http_width.value_string = string.Empty + Screen.width;
                temp_http_url.Add(http_width);
            }
        }
        {
            // Keys time, model, channel, device, cmac, sysver, wmac, sysid, height and width sort
            // to channel, cmac, device, height, model, sysid, sysver, time, width, wmac. sysid
            // precedes sysver at index 3, and width precedes wmac at index 1.
            for (int i = 0; i < temp_http_url.Count; i++)
            {
                httpNameValues temp_http_i = temp_http_url[i];
                char[] temp_http_name_i = temp_http_i.key_name.ToCharArray();
                for (int j = i + 1; j < temp_http_url.Count; j++)
                {
                    httpNameValues temp_http_j = temp_http_url[j];
                    char[] temp_http_name_j = temp_http_j.key_name.ToCharArray();
                    for (int t = 0; t < temp_http_name_i.Length && t < temp_http_name_j.Length; t++)
                    {
                        if (temp_http_name_i[t] > temp_http_name_j[t])
                        {
                            temp_http_url[i] = temp_http_url[j];
                            temp_http_url[j] = temp_http_i;
                            temp_http_i = temp_http_url[i];
                            temp_http_name_i = temp_http_i.key_name.ToCharArray();
                            temp_http_j = temp_http_url[j];
                            temp_http_name_j = temp_http_j.key_name.ToCharArray();
                            break;
                        }
                        else if (temp_http_name_i[t] < temp_http_name_j[t])
                        {
                            break;
                        }
                        else if (t == temp_http_name_i.Length - 1 || t == temp_http_name_j.Length - 1)
                        {
                            if (temp_http_name_i.Length > temp_http_name_j.Length)
                            {
                                temp_http_url[i] = temp_http_url[j];
                                temp_http_url[j] = temp_http_i;
                                temp_http_i = temp_http_url[i];
                                temp_http_name_i = temp_http_i.key_name.ToCharArray();
                                temp_http_j = temp_http_url[j];
                                temp_http_name_j = temp_http_j.key_name.ToCharArray();
                                break;
                            }
                        }
                    }
                }

            }
        }

        StringBuilder str_params = new StringBuilder();
        {
            for (int i = 0; i < temp_http_url.Count; i++)
            {
                httpNameValues om = temp_http_url[i];
                if (i > 0)
                {
                    str_params.Append("&");
                }
                str_params.Append(om.key_name).Append("=").Append(om.value_string);
            }
        }
		
        StringBuilder str_params_url = new StringBuilder();
        // The signing input is '&', then the joined parameters, then url_md5_key, e.g. &a=1&b=2
        // followed by the key. The URL itself carries the parameters without that leading &.
        string temp_md5 = "&" + str_params.ToString() + url_md5_key.ToString();

        temp_md5 = Md5Sum(temp_md5);

        str_params_url.Append(url).Append("?").Append(str_params);
        str_params_url.Append("&sign=").Append(temp_md5.ToLower());

        string[] temp_list_url = str_params_url.ToString().Split(' ');
        str_params_url.Remove(0, str_params_url.Length);
        str_params_url.Append(temp_list_url[0]);

        if (temp_list_url.Length > 1)
        {
            for (int i = 1; i < temp_list_url.Length; i++)
            {
                str_params_url.Append("%20");
                str_params_url.Append(temp_list_url[i]);
            }
        }

        temp_list_url = str_params_url.ToString().Split('+');
        str_params_url.Remove(0, str_params_url.Length);
        str_params_url.Append(temp_list_url[0]);

        if(temp_list_url.Length > 1)
        {
            for (int i = 1; i < temp_list_url.Length; i++)
            {
                str_params_url.Append("%2B");
                str_params_url.Append(temp_list_url[i]);
            }
        }

        WWW www_instance = new WWW(str_params_url.ToString());
        str_params_url.Remove(0, str_params_url.Length);
        str_params.Remove(0, str_params.Length);
        temp_http_url.Clear();

        yield return www_instance;
        if (www_instance.error != null)
        {
            Debug.Log(www_instance.error);
        }
        else
        {
            str_response = www_instance.text;
            string str = www_instance.text;

			str = str.Replace("'", string.Empty);
			str = str.Replace("{", string.Empty);
			str = str.Replace("}", string.Empty);
			
			string strTemp = string.Empty;
			Hashtable ta = new Hashtable();
			for (int i = 0; i < str.Split(',').Length; i++)
			{
				strTemp = str.Split(',')[i].ToString();
				string temp_key = strTemp.Split(':')[0];
				string temp_value = strTemp.Split(':')[1];

				string[] temp_key_arr = temp_key.Split('"');
				temp_key = string.Empty;
				if (temp_key_arr.Length > 0)
				{
					for (int j = 0; j < temp_key_arr.Length; j++)
					{
						temp_key += temp_key_arr[j];
					}
				}

				string[] temp_value_arr = temp_value.Split('"');
				temp_value = string.Empty;
				if (temp_value_arr.Length > 0)
				{
					for (int j = 0; j < temp_value_arr.Length; j++)
					{
						temp_value += temp_value_arr[j];
					}
				}

				if (temp_key.Length > 0 && temp_value.Length > 0)
				{
					ta.Add(temp_key, temp_value);
				}
			}

			// Only a reply with a non-empty data value is saved, since empty values were skipped
			// during parsing.
			if (ta.Contains("data"))
			{
				string key_value_string = (string)ta["data"];
				UtilsShare.GetUtils().setStringSave("data", key_value_string);
				// After the save, setUrlButt finds a non-empty data value and sends the startTime
				// event.
				setUrlButt();
			}
			ta.Clear();
        }
    }

	/// <summary>
	/// Queries a payment by session_id. The sign is the MD5 of session_id followed by url_md5_key
	/// and, unlike the other signs, is sent in the uppercase form Md5Sum returns.
	/// </summary>
	IEnumerator setBuyMsg()
	{
		string temp_md5 = string.Empty + session_id.ToString() + url_md5_key.ToString();
		temp_md5 = Md5Sum(temp_md5);
		
		string url = "http://sdk.api.example/sdk/partner/pay/query.do?sessionId="+ session_id + "&sign=" + temp_md5;
		WWW www_instance = new WWW(url.ToString());
		yield return www_instance;
		if (www_instance.error != null)
		{
			Debug.Log(www_instance.error);
		}
		else
		{
			str_response = www_instance.text;
			string str = www_instance.text;
			
			// Splitting on '{' first lets pairs inside nested objects be collected into the same
			// table; each fragment is then stripped and parsed like a flat list.
			string[] linshi_ulr = str.Split('{');
			string strTemp = string.Empty;
			Hashtable ta = new Hashtable();
			for (int i = 0; i < linshi_ulr.Length; i++)
			{
				string temp_cout_lingshi = linshi_ulr[i];

				temp_cout_lingshi = temp_cout_lingshi.Replace("'", string.Empty);
				temp_cout_lingshi = temp_cout_lingshi.Replace("{", string.Empty);
				temp_cout_lingshi = temp_cout_lingshi.Replace("}", string.Empty);
				for (int j = 0; j < temp_cout_lingshi.Split(',').Length; j++)
				{
					strTemp = temp_cout_lingshi.Split(',')[j].ToString();
					string temp_key = strTemp.Split(':')[0];
					// A comma piece with no colon ends the scan of the current fragment, so any
					// pairs after it in that fragment are not read.
					if(strTemp.Split(':').Length <= 1)
					{
						break;
					}
					string temp_value = strTemp.Split(':')[1];
					
					string[] temp_key_arr = temp_key.Split('"');
					temp_key = string.Empty;
					if(temp_key_arr.Length > 0)
					{
						for(int t = 0;t < temp_key_arr.Length;t++)
						{
							temp_key += temp_key_arr[t];
						}
					}
					
					string[] temp_value_arr = temp_value.Split('"');
					temp_value = string.Empty;
					if(temp_value_arr.Length > 0)
					{
						for(int t = 0;t < temp_value_arr.Length;t++)
						{
							temp_value += temp_value_arr[t];
						}
					}
					
					if(temp_key.Length > 0 && temp_value.Length > 0)
					{
						ta.Add(temp_key,temp_value);
					}
				}
			}
			
			// The status value drives the outcome. Other values, or a reply without status, change
			// nothing.
			if(ta.Contains("status"))
			{	
				string temp_string_valuer = (string)ta["status"];
				int key_value_string = int.Parse(temp_string_valuer);
				switch (key_value_string)
				{
				// Statuses 200 and 501 each hand the session id, together with that same number,
				// to deletTimeSessionIDList.
				case 200:
					{
						UtilsShare.GetUtils().deletTimeSessionIDList((string)ta["sessionId"],200);
					}
					break;
				// Status 600 reports goodsCode and price from the reply through yidongReturnMsg,
				// but only for a session id accepted by isOrderNoSessionID, which is removed from
				// the list first.
				case 600:
					{
						string temp_string_sessionId = (string)ta["sessionId"];
						if(UtilsShare.GetUtils().isOrderNoSessionID(temp_string_sessionId))
						{			
							UtilsShare.GetUtils().deletSessionIDList(temp_string_sessionId);
							UtilsShare.GetUtils().yidongReturnMsg((string)ta["goodsCode"],(string)ta["price"]);
						}					
					}
					break;
				case 205:
					{
						// Status 205 removes the session id without reporting it.
						UtilsShare.GetUtils().deletSessionIDList((string)ta["sessionId"]);
					}
					break;
				case 501:
					{
						UtilsShare.GetUtils().deletTimeSessionIDList((string)ta["sessionId"],501);
					}
					break;
				}
			}
			ta.Clear();
		}
	}
	
	/// <summary>
	/// Requests the order list for the saved data value, which is passed unescaped as guid; the
	/// reply is parsed into a table and switched on code.
	/// </summary>
	IEnumerator setBuysList()
	{
		string temp_data = UtilsShare.GetUtils().getStringSave("data");
		
		string url = "http://sdk.api.example/sdk/partner/pay/list.do?guid=" + temp_data;
		WWW www_instance = new WWW(url.ToString());
		yield return www_instance;
		if (www_instance.error != null)
		{
			Debug.Log(www_instance.error);
		}
		else
		{
			str_response = www_instance.text;
			string str = www_instance.text;

			str = str.Replace("'", string.Empty);
			str = str.Replace("{", string.Empty);
			str = str.Replace("}", string.Empty);
			
			string strTemp = string.Empty;
			Hashtable ta = new Hashtable();
			for (int i = 0; i < str.Split(',').Length; i++)
			{
				strTemp = str.Split(',')[i].ToString();
				string temp_key = strTemp.Split(':')[0];
				string temp_value = strTemp.Split(':')[1];
				
				string[] temp_key_arr = temp_key.Split('"');
				temp_key = string.Empty;
				if (temp_key_arr.Length > 0)
				{
					for (int j = 0; j < temp_key_arr.Length; j++)
					{
						temp_key += temp_key_arr[j];
					}
				}
				
				string[] temp_value_arr = temp_value.Split('"');
				temp_value = string.Empty;
				if (temp_value_arr.Length > 0)
				{
					for (int j = 0; j < temp_value_arr.Length; j++)
					{
						temp_value += temp_value_arr[j];
					}
				}
				
				if (temp_key.Length > 0 && temp_value.Length > 0)
				{
					ta.Add(temp_key, temp_value);
				}
			}
			if (ta.Contains("code"))
			{
				string temp_string_valuer = (string)ta["code"];
				int key_value_string = int.Parse(temp_string_valuer);
				switch (key_value_string)
				{
					case 200:
						{
						}
						break;
					case 410:
						{
						}
						break;
					case 412:
						{
						}
						break;
					default: 
					{
					}
						break;
				}      
			}
			ta.Clear();            
		}
	}

	/// <summary>
	/// Sends one analytics event built from device info, the saved data value as uuid, and the
	/// scene, action and other strings stored by setUrlString.
	/// </summary>
	IEnumerator setTestPostText()
	{
		string url = "http://analytics.example/analytics/log";
		
		List<httpNameValues> temp_http_url = new List<httpNameValues>();
		{
			{
				httpNameValues http_model;
				http_model.key_name = "ua";
				http_model.value_string = string.Empty + SystemInfo.deviceModel;
				temp_http_url.Add(http_model);
			}
			
			{
				httpNameValues http_channel;
				http_channel.key_name = "channel";
				http_channel.value_string = "YOUR_CHANNEL_ID";
				temp_http_url.Add(http_channel);
			}
			
			{
				httpNameValues http_device;
				http_device.key_name = "imei";
				http_device.value_string = string.Empty + SystemInfo.deviceUniqueIdentifier;
				temp_http_url.Add(http_device);
			}

			{
				httpNameValues http_mac;
				http_mac.key_name = "mac";

				string cmac_temp = UtilsShare.GetUtils().gaoda_mac_id;
				cmac_temp = cmac_temp.Replace(":", "-");
				http_mac.value_string = cmac_temp;

				temp_http_url.Add(http_mac);
			}
			
			{
				httpNameValues http_sysver;
				http_sysver.key_name = "product";
				http_sysver.value_string = "YOUR_PRODUCT_ID";
				temp_http_url.Add(http_sysver);
			}

			{
				httpNameValues http_subchannel;
				http_subchannel.key_name = "subchannel";
				http_subchannel.value_string = UtilsShare.GetUtils().ziqudao;
				temp_http_url.Add(http_subchannel);
			}

			{
				httpNameValues http_os;
				http_os.key_name = "os";
				http_os.value_string = SystemInfo.operatingSystem;
				temp_http_url.Add(http_os);
			}

			{
				// ap is wifi on a local-area connection, 3g on carrier data, and empty when the
				// network is unreachable.
				string temp_not_wifi = string.Empty;
				if(Application.internetReachability == NetworkReachability.NotReachable)
				{  
					temp_not_wifi = string.Empty;
				}
				else if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
				{  
					temp_not_wifi = "wifi";
				}
				else if(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
				{  
					temp_not_wifi = "3g";
				}

				httpNameValues http_ap;
				http_ap.key_name = "ap";
				http_ap.value_string = temp_not_wifi;
				temp_http_url.Add(http_ap);
			}

			{
				httpNameValues http_ver;
				http_ver.key_name = "ver";
				http_ver.value_string = UtilsShare.GetUtils().game_ver;
				temp_http_url.Add(http_ver);
			}

			{
				httpNameValues http_action;
				http_action.key_name = "action";
				http_action.value_string = http_action_string;
				temp_http_url.Add(http_action);
			}

			{
				httpNameValues http_uuid;
				http_uuid.key_name = "uuid";
				http_uuid.value_string = UtilsShare.GetUtils().getStringSave("data");
				temp_http_url.Add(http_uuid);
			}

			{
				httpNameValues http_other;
				http_other.key_name = "other";
				http_other.value_string = http_other_string;
				temp_http_url.Add(http_other);
			}

			{
				httpNameValues http_scene;
				http_scene.key_name = "scene";
				http_scene.value_string = http_scene_string;
				temp_http_url.Add(http_scene);
			}
		}

		//排序
		{
			// The 13 keys sort to action, ap, channel, imei, mac, os, other, product, scene,
			// subchannel, ua, uuid, ver. action precedes ap because c sorts before p, and ua
			// precedes uuid because a sorts before u.
			for (int i = 0; i < temp_http_url.Count; i++)
			{
				httpNameValues temp_http_i = temp_http_url[i];
				char[] temp_http_name_i = temp_http_i.key_name.ToCharArray();
				for (int j = i + 1; j < temp_http_url.Count; j++)
				{
					httpNameValues temp_http_j = temp_http_url[j];
					char[] temp_http_name_j = temp_http_j.key_name.ToCharArray();
					for (int t = 0; t < temp_http_name_i.Length && t < temp_http_name_j.Length; t++)
					{
						if (temp_http_name_i[t] > temp_http_name_j[t])
						{
							temp_http_url[i] = temp_http_url[j];
							temp_http_url[j] = temp_http_i;
							temp_http_i = temp_http_url[i];
							temp_http_name_i = temp_http_i.key_name.ToCharArray();
							temp_http_j = temp_http_url[j];
							temp_http_name_j = temp_http_j.key_name.ToCharArray();
							break;
						}
						else if (temp_http_name_i[t] < temp_http_name_j[t])
						{
							break;
						}
						else if (t == temp_http_name_i.Length - 1 || t == temp_http_name_j.Length - 1)
						{
							if (temp_http_name_i.Length > temp_http_name_j.Length)
							{
								temp_http_url[i] = temp_http_url[j];
								temp_http_url[j] = temp_http_i;
								temp_http_i = temp_http_url[i];
								temp_http_name_i = temp_http_i.key_name.ToCharArray();
								temp_http_j = temp_http_url[j];
								temp_http_name_j = temp_http_j.key_name.ToCharArray();
								break;
							}
						}
					}
				}
				
			}
		}

		StringBuilder str_params = new StringBuilder();
		{
			for (int i = 0; i < temp_http_url.Count; i++)
			{
				httpNameValues om = temp_http_url[i];
				if (i > 0)
				{
					str_params.Append("&");
				}
				str_params.Append(om.key_name).Append("=").Append(om.value_string);
			}
		}
		
		
		StringBuilder str_params_url = new StringBuilder();
		// Signed like TestPost: '&', then the parameters, then url_md5_key.
		string temp_md5 = "&" + str_params.ToString() + url_md5_key.ToString();
		
		temp_md5 = Md5Sum(temp_md5);
		
		
		str_params_url.Append(url).Append("?").Append(str_params);
		str_params_url.Append("&sign=").Append(temp_md5.ToLower());
		
		string[] temp_list_url = str_params_url.ToString().Split(' ');
		str_params_url.Remove(0, str_params_url.Length);
		str_params_url.Append(temp_list_url[0]);
		
		if (temp_list_url.Length > 1)
		{
			for (int i = 1; i < temp_list_url.Length; i++)
			{
				str_params_url.Append("%20");
				str_params_url.Append(temp_list_url[i]);
			}
		}
		
		temp_list_url = str_params_url.ToString().Split('+');
		str_params_url.Remove(0, str_params_url.Length);
		str_params_url.Append(temp_list_url[0]);
		
		if(temp_list_url.Length > 1)
		{
			for (int i = 1; i < temp_list_url.Length; i++)
			{
				str_params_url.Append("%2B");
				str_params_url.Append(temp_list_url[i]);
			}
		}
		
		
		// From here on, the request follows the same lifecycle as the other signed requests: the
		// builders are cleared, the coroutine yields, and errors are only logged.
		WWW www_instance = new WWW(str_params_url.ToString());
		str_params_url.Remove(0, str_params_url.Length);
		str_params.Remove(0, str_params.Length);
		temp_http_url.Clear();
		
		yield return www_instance;
		if (www_instance.error != null)
		{
			Debug.Log(www_instance.error);
		}
		else
		{
			str_response = www_instance.text;
			string str = www_instance.text;

				str = str.Replace("'", string.Empty);
				str = str.Replace("{", string.Empty);
				str = str.Replace("}", string.Empty);
				string strTemp = string.Empty;
				Hashtable ta = new Hashtable();
				for (int i = 0; i < str.Split(',').Length; i++)
				{
					strTemp = str.Split(',')[i].ToString();
					string temp_key = strTemp.Split(':')[0];
					string temp_value = strTemp.Split(':')[1];
					
					string[] temp_key_arr = temp_key.Split('"');
					temp_key = string.Empty;
					if (temp_key_arr.Length > 0)
					{
						for (int j = 0; j < temp_key_arr.Length; j++)
						{
							temp_key += temp_key_arr[j];
						}
					}
					
					string[] temp_value_arr = temp_value.Split('"');
					temp_value = string.Empty;
					if (temp_value_arr.Length > 0)
					{
						for (int j = 0; j < temp_value_arr.Length; j++)
						{
							temp_value += temp_value_arr[j];
						}
					}
					
					if (temp_key.Length > 0 && temp_value.Length > 0)
					{
						ta.Add(temp_key, temp_value);
					}
				}
				
				if (ta.Contains("code"))
				{
					string temp_string_valuer = (string)ta["code"];
					int key_value_string = int.Parse(temp_string_valuer);
					switch (key_value_string)
					{
					case 200:
					{
						
					}
						break;
					case 410:
					{
						
					}
						break;
						case 412:
						{
							
						}
						break;
						default: 
					{
						
					}
						break;
					}
				}
				ta.Clear();
		}
	}

	/// <summary>
	/// Redeems a code typed by the player. The saved data value goes as uuid, and input_pop_code is
	/// escaped with Uri.EscapeDataString as gcode.
	/// </summary>
	IEnumerator setInputPopMsg()
	{
		string temp_data = UtilsShare.GetUtils().getStringSave("data");
		string url = "http://gamecode.example/index/query?uuid=" + temp_data +"&gcode="+ System.Uri.EscapeDataString(input_pop_code) +"&gname=SwimmerGame";
		WWW www_instance = new WWW(url.ToString());
		yield return www_instance;
		if (www_instance.error != null)
		{
			// The loading indicator is closed on error as well as after a parsed reply.
			UtilsShare.GetUtils().setCloseLoadingBuy();
			Debug.Log(www_instance.error);
		}
		else
		{
			str_response = www_instance.text;
			string str = www_instance.text;
			
			// Parsed the same way as in setBuyMsg: split on '{', then each fragment is stripped
			// and read pair by pair.
			string[] linshi_ulr = str.Split('{');
			string strTemp = string.Empty;
			Hashtable ta = new Hashtable();
			for (int i = 0; i < linshi_ulr.Length; i++)
			{
				string temp_cout_lingshi = linshi_ulr[i];

				temp_cout_lingshi = temp_cout_lingshi.Replace("'", string.Empty);
				temp_cout_lingshi = temp_cout_lingshi.Replace("{", string.Empty);
				temp_cout_lingshi = temp_cout_lingshi.Replace("}", string.Empty);
				for (int j = 0; j < temp_cout_lingshi.Split(',').Length; j++)
				{
					strTemp = temp_cout_lingshi.Split(',')[j].ToString();
					string temp_key = strTemp.Split(':')[0];
					if(strTemp.Split(':').Length <= 1)
					{
						break;
					}
					string temp_value = strTemp.Split(':')[1];
					
					string[] temp_key_arr = temp_key.Split('"');
					temp_key = string.Empty;
					if(temp_key_arr.Length > 0)
					{
						for(int t = 0;t < temp_key_arr.Length;t++)
						{
							temp_key += temp_key_arr[t];
						}
					}
					
					string[] temp_value_arr = temp_value.Split('"');
					temp_value = string.Empty;
					if(temp_value_arr.Length > 0)
					{
						for(int t = 0;t < temp_value_arr.Length;t++)
						{
							temp_value += temp_value_arr[t];
						}
					}
					
					if(temp_key.Length > 0 && temp_value.Length > 0)
					{
						ta.Add(temp_key,temp_value);
					}
				}	
			}
			
			// Statuses 200, 201 and 203 show the reply's msg through setPopTitle with 1. Status
			// 202 passes gold and prop1 to prop5 to getInputPopMsg, with null for any field the
			// reply lacks.
			if(ta.Contains("status"))
			{	
				string temp_string_valuer = (string)ta["status"];
				int key_value_string = int.Parse(temp_string_valuer);
				switch (key_value_string)
				{
				case 200:
					{
						UtilsShare.GetUtils().setPopTitle((string)ta["msg"], 1);
					}
					break;
				case 201:
					{
						UtilsShare.GetUtils().setPopTitle((string)ta["msg"], 1);
					}
					break;
				case 202:
					{
						UtilsShare.GetUtils().getInputPopMsg((string)ta["gold"],(string)ta["prop1"],(string)ta["prop2"],(string)ta["prop3"],(string)ta["prop4"],(string)ta["prop5"]);
					}
					break;
				case 203:
					{
						UtilsShare.GetUtils().setPopTitle((string)ta["msg"], 1);
					}
					break;
				}
			}
			// Runs after any status, including unknown ones or a reply without status.
			UtilsShare.GetUtils().setCloseLoadingBuy();
			ta.Clear();
		}
	}

    /// <summary>
    /// Stores the code first, because setInputPopMsg reads input_pop_code when it builds the URL.
    /// </summary>
    public void setInputMsg(string _name_id)
    {
        input_pop_code = _name_id;
        StartCoroutine(setInputPopMsg());
    }
	
	/// <summary>
	/// Stores the session id and starts the payment query; session_id explains how overlapping
	/// calls behave.
	/// </summary>
	public void setSessionMsg(string _name_id)
	{
		session_id = _name_id;
		StartCoroutine(setBuyMsg());
	}

	/// <summary>
	/// Starts the order-list request, which relies on the data value saved by registration.
	/// </summary>
	public void setSessionIdList()
	{
		StartCoroutine(setBuysList());
	}

	/// <summary>
	/// Stores scene, action and other for setTestPostText. It sends only when other is non-empty
	/// and UtilsShare.is_http_socket is true; the fields are updated even when nothing is sent.
	/// </summary>
	public void setUrlString(string _scene,string _action,string temp_str)
	{
		http_scene_string = _scene;		
		http_action_string = _action;
		http_other_string = temp_str;
        if (http_other_string.Length > 0 && UtilsShare.GetUtils().is_http_socket)
        {
			StartCoroutine(setTestPostText());
		}
	}

	/// <summary>
	/// Sends the menu startTime event with the current epoch milliseconds, but only once a
	/// non-empty data value has been saved.
	/// </summary>
	public void setUrlButt()
	{
		string temp_data = UtilsShare.GetUtils().getStringSave("data");
		if (temp_data.Length > 0)
		{			
			long temp_time_long = (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalMilliseconds;
			// This local shadows the field of the same name; the value reaches the field through
			// setUrlString.
			string http_other_string = string.Empty + temp_time_long;
			setUrlString("menu",   "startTime"  ,http_other_string);
		}
	}

	/// <summary>
	/// Copies the order arguments into the xs_ fields, converting _amt to its decimal text, then
	/// starts setBuyOrderIdPost, which reads them before its first yield.
	/// </summary>
	public void getBuyOrderID(string _gid,string _channel,string _pmid,int _amt,string _gameDesc,string _goodsCode)
	{
		xs_gid = _gid;
		xs_channel = _channel;
		xs_pmid = _pmid;
		xs_amt = string.Empty + _amt;
		xs_gameDesc = _gameDesc;
		xs_goodsCode = _goodsCode;
		StartCoroutine(setBuyOrderIdPost());
	}

	/// <summary>
	/// Stores the order number in session_id and starts the order-status query.
	/// </summary>
	public void getBuySDKUrl(string _name_id)
	{
		session_id = _name_id;
		StartCoroutine(setBuySDKUrlPost());
	}
	
    /// <summary>
    /// Registers the device only when the saved data value has 8 characters or fewer, empty
    /// included; a longer saved value is reused without a new request.
    /// </summary>
    public void initData()
    {
        string temp_data = UtilsShare.GetUtils().getStringSave("data");
        if (temp_data.Length <= 8)
        {
            StartCoroutine(TestPost());
        }
    }
    /// <summary>
    /// Publishes this instance for GetHttpUUID, then tries the startTime event if is_http_socket is
    /// set. While no non-empty data value is saved, setUrlButt sends nothing, and the event is sent
    /// later from TestPost's reply.
    /// </summary>
    void Awake()
    {
        http_md = this;
        if(UtilsShare.GetUtils().is_http_socket)
        {
            setUrlButt();
        }
    }
    /// <summary>
    /// Clears the static reference so GetHttpUUID stops returning a destroyed component. Unity
    /// stops this component's running coroutines when it is destroyed.
    /// </summary>
    void OnDestroy()
    {
        http_md = null;
    }
}
