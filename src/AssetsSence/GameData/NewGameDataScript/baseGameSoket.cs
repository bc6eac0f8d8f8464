/*
 * Connects and receives on a background thread and queues each callback, so OnConnect, OnPack and
 * OnError run inside Update on the main thread. Each packet is a little-endian int32 length
 * followed by that many bytes. OnDestroy clears the field before closing the client, and a later
 * Connect replaces it. The c == client check therefore drops errors from a client that has been
 * closed or replaced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// TCP 长连接：包为 4 字节长度（小端）+ 包体；连接、收包、错误在主线程的 Update 中回调
/// </summary>
public abstract class baseGameSoket : MonoBehaviour
{
	private TcpClient client;
	private Queue<Action> events = new Queue<Action>();

	protected abstract void OnConnect();
	protected abstract void OnError(string msg);
	protected abstract void OnPack(byte[] data);

	public void Connect(string host, int port)
	{
		client = new TcpClient();
		TcpClient c = client;
		new Thread(() => Receive(c, host, port)) { IsBackground = true }.Start();
	}

	private void Receive(TcpClient c, string host, int port)
	{
		try
		{
			c.Connect(host, port);
			Post(OnConnect);
			BinaryReader reader = new BinaryReader(c.GetStream());
			while (true)
			{
				byte[] data = reader.ReadBytes(reader.ReadInt32());
				Post(() => OnPack(data));
			}
		}
		catch (Exception e)
		{
			if (c == client)
				Post(() => OnError(e.Message));
		}
	}

	private void Post(Action a)
	{
		lock (events)
			events.Enqueue(a);
	}

	protected virtual void Update()
	{
		while (true)
		{
			Action a;
			lock (events)
			{
				if (events.Count == 0)
					return;
				a = events.Dequeue();
			}
			a();
		}
	}

	void OnDestroy()
	{
		if (client == null)
			return;
		TcpClient c = client;
		client = null;
		c.Close();
	}
}
