/*
 * While enabled, a coroutine pumps the client's incoming messages and, when connected, sends a
 * fixed typed record with a rising counter every 0.1 seconds. Each field after the header carries
 * a one-byte type tag, and OnServerMessage reads a reply in that same layout and logs three
 * values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class TestNetwork : MonoBehaviour, IClientListener
{
	ClientSocket client;
	bool netTestIsStart;
	DataStream outputStream;
	DataStream inputStream;
	
	// Use this for initialization
	void TestNetwork2 ()	
	{
		outputStream = new DataStream ();
		inputStream = new DataStream (0);
	}
	
	void OnDestroy ()
	{
		if (client != null) {
			client.CloseConnection ();
		}
	}
	
	void StartNetWorkTest ()
	{
		if (netTestIsStart) {
			return;
		}
		StartCoroutine (NetworkUpdate ());
		// Set after starting so a repeated OnEnable without an intervening OnDisable starts no
		// second loop.
		netTestIsStart = true;
	}

	IEnumerator NetworkUpdate ()
	{
		int count = 0;
		while (true) {
			if(client != null)
			{
				client.HandleMessages();
			}
			if (client != null && client.IsConnected ()) {
				outputStream.Reset ();
				// Header is an int 8 and a short 5, read back by OnServerMessage as a field count
				// and an id.
				outputStream.WriteInt (8);
				outputStream.WriteShort (5);

				// Tags 4, 5, 7, 3 and 6 precede the uint, int, string, short and float values
				// respectively.
				outputStream.WriteByte (4);
				outputStream.WriteUInt (uint.MaxValue);

				outputStream.WriteByte (5);
				outputStream.WriteInt (count);

				outputStream.WriteByte (7);
				outputStream.WriteString ("test 中文 message");

				outputStream.WriteByte (3);
				outputStream.WriteShort (-1);

				outputStream.WriteByte (6);
				outputStream.WriteFloat (99.99f);
				
				client.SendMessage (outputStream);
				count++;
			}
			
			yield return new WaitForSeconds (0.1f);
		}
	}

	// Use this for initialization
	void Start ()
	{
		TestNetwork2();
	}

	void OnDisable ()
	{
		netTestIsStart = false;
	}
	
	void OnEnable ()
	{
		StartNetWorkTest ();
	}

	#region IClientListener implementation
	public void OnConnected ()
	{
		Debug.Log ("OnConnected");
	}

	public void OnConnectFailed ()
	{
		Debug.Log ("OnConnectFailed");
	}

	public void OnDisconnected ()
	{
		Debug.Log ("OnDisconnected");
	}

	public void OnServerMessage (byte[] msg)
	{
		inputStream.Reset (msg);
		// Fields must be read in the sending order; each type tag is read to step past it and is
		// not checked.
		byte type = 0;
		int structFieldCount = inputStream.ReadInt();
		short id = inputStream.ReadShort ();
		type = inputStream.ReadByte();
		uint uitemp = inputStream.ReadUInt();
		type = inputStream.ReadByte();
		int count = inputStream.ReadInt ();
		type = inputStream.ReadByte();
		string str = inputStream.ReadString ();
		type = inputStream.ReadByte();
		short short2 = inputStream.ReadShort();
		type = inputStream.ReadByte();
		float fValue = inputStream.ReadFloat ();

		Debug.Log ("Message, count: " + count.ToString () + " string: " + str + " short: " + short2.ToString());
	}
	#endregion
}
