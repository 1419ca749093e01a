// Stand-in for the Scut network client library: NetWriter. Holds the server address, the head and
// body buffers of one request, and does the request's TCP round trip. Written from the game's callers.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Net.Sockets;
using System.Text;

public class NetWriter
{
    static string url;
    static string sessionID = "";
    static long userID;

    byte[] headBuffer;
    byte[] bodyData;
    StringBuilder formData;

    /// <summary>Address as "host:port", no scheme.</summary>
    public static void SetUrl(string value)
    {
        url = value;
    }

    public static string getSessionID()
    {
        return sessionID;
    }

    public static long getUseID()
    {
        return userID;
    }

    public void SetHeadBuffer(byte[] buffer)
    {
        headBuffer = buffer;
    }

    public void SetBodyData(byte[] data)
    {
        bodyData = data;
    }

    /// <summary>Key/value parameters; sent as "k=v&amp;..." text when no body data is set.</summary>
    public void writeString(string key, string value)
    {
        if (formData == null)
            formData = new StringBuilder();
        else
            formData.Append('&');
        formData.Append(key).Append('=').Append(value);
    }

    /// <summary>
    /// Frame: int32 length of the rest (little-endian), int32 action id, int32 head length, head, body.
    /// The answer comes framed by its own int32 length; its content is returned. Throws
    /// TimeoutException when no answer comes within timeOut milliseconds, and another exception
    /// when the server cannot be reached.
    /// </summary>
    public byte[] Send(int actionId, int timeOut)
    {
        byte[] head = headBuffer ?? new byte[0];
        byte[] body = bodyData ?? (formData != null ? Encoding.UTF8.GetBytes(formData.ToString()) : new byte[0]);
        byte[] frame = new byte[12 + head.Length + body.Length];
        BinaryPrimitives.WriteInt32LittleEndian(frame, frame.Length - 4);
        BinaryPrimitives.WriteInt32LittleEndian(frame.AsSpan(4), actionId);
        BinaryPrimitives.WriteInt32LittleEndian(frame.AsSpan(8), head.Length);
        Buffer.BlockCopy(head, 0, frame, 12, head.Length);
        Buffer.BlockCopy(body, 0, frame, 12 + head.Length, body.Length);

        int colon = url.LastIndexOf(':');
        string host = url.Substring(0, colon);
        int port = int.Parse(url.Substring(colon + 1));
        using (TcpClient client = new TcpClient())
        {
            if (!client.ConnectAsync(host, port).Wait(timeOut))
                throw new IOException("connect to " + url + " timed out");
            client.SendTimeout = timeOut;
            client.ReceiveTimeout = timeOut;
            NetworkStream stream = client.GetStream();
            try
            {
                stream.Write(frame, 0, frame.Length);
                byte[] lengthBytes = ReadExactly(stream, 4);
                return ReadExactly(stream, BinaryPrimitives.ReadInt32LittleEndian(lengthBytes));
            }
            catch (IOException ex) when (ex.InnerException is SocketException se && se.SocketErrorCode == SocketError.TimedOut)
            {
                throw new TimeoutException("no answer from " + url + " within " + timeOut + " ms", ex);
            }
        }
    }

    static byte[] ReadExactly(NetworkStream stream, int count)
    {
        byte[] buffer = new byte[count];
        stream.ReadExactly(buffer, 0, count);
        return buffer;
    }
}
