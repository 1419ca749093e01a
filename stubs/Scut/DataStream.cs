// Stand-in for the Scut network client library: DataStream (typed little-endian write/read buffer)
// and ClientSocket, as TestNetwork uses them. Written from the game's callers.
using System.IO;
using System.Net.Sockets;

public class DataStream
{
    MemoryStream stream;
    BinaryWriter writer;
    BinaryReader reader;

    public DataStream()
        : this(256)
    {
    }

    public DataStream(int capacity)
    {
        Reset(new byte[0]);
        stream = new MemoryStream(capacity);
        writer = new BinaryWriter(stream);
    }

    /// <summary>Empties the stream for writing.</summary>
    public void Reset()
    {
        stream.SetLength(0);
    }

    /// <summary>Sets the bytes to read from the start.</summary>
    public void Reset(byte[] data)
    {
        reader = new BinaryReader(new MemoryStream(data));
    }

    public byte[] ToArray()
    {
        return stream.ToArray();
    }

    public void WriteInt(int value) { writer.Write(value); }
    public void WriteShort(short value) { writer.Write(value); }
    public void WriteByte(byte value) { writer.Write(value); }
    public void WriteUInt(uint value) { writer.Write(value); }
    public void WriteString(string value) { writer.Write(value); }
    public void WriteFloat(float value) { writer.Write(value); }

    public int ReadInt() { return reader.ReadInt32(); }
    public short ReadShort() { return reader.ReadInt16(); }
    public byte ReadByte() { return reader.ReadByte(); }
    public uint ReadUInt() { return reader.ReadUInt32(); }
    public string ReadString() { return reader.ReadString(); }
    public float ReadFloat() { return reader.ReadSingle(); }
}

/// <summary>
/// A message socket. The game never opens one (TestNetwork never creates its ClientSocket), so it
/// stays unconnected: sends are dropped and there is nothing to handle.
/// </summary>
public class ClientSocket
{
    TcpClient client;

    public bool IsConnected()
    {
        return client != null && client.Connected;
    }

    /// <summary>Writes the stream's bytes after their int32 length.</summary>
    public void SendMessage(DataStream data)
    {
        if (!IsConnected())
            return;
        byte[] bytes = data.ToArray();
        BinaryWriter writer = new BinaryWriter(client.GetStream());
        writer.Write(bytes.Length);
        writer.Write(bytes);
    }

    public void HandleMessages()
    {
    }

    public void CloseConnection()
    {
        if (client != null)
            client.Close();
        client = null;
    }
}
