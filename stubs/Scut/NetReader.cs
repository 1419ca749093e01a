// Stand-in for the Scut network client library: NetReader, the status and body of one answer.
// Written from the game's callers.
using System.IO;
using System.IO.Compression;

public class NetReader
{
    public NetReader(int statusCode, byte[] buffer)
    {
        StatusCode = statusCode;
        Buffer = buffer;
    }

    public int StatusCode { get; private set; }

    public byte[] Buffer { get; private set; }

    /// <summary>GZip data in, plain bytes out.</summary>
    public static byte[] Decompression(byte[] data)
    {
        using (GZipStream zip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
        using (MemoryStream output = new MemoryStream())
        {
            zip.CopyTo(output);
            return output.ToArray();
        }
    }
}
