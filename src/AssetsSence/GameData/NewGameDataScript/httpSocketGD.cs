/*
 * Socket callbacks that only log: connection, error messages, and every received packet decoded as
 * UTF-8 text.
 */
using System.Net.Sockets;
using UnityEngine;

/// <summary>
/// 网络通讯
/// </summary>
public class httpSocketGD : baseGameSoket
{
	protected override void OnConnect()
	{
		Debug.Log ("on connect  你才");
	}

	protected override void OnError(string msg)
	{
		Debug.Log ("msg == " + msg);
	}

	protected override void OnPack(byte[] data)
	{
		string str_msg = System.Text.Encoding.UTF8.GetString(data);
		Debug.Log ("联网数据 ：" + str_msg);
	}
}
