// Stand-in for the Scut network client library: LZPSS, the body compression marked by the head's
// zip flag. Deflate here. Written from the game's callers.
using System.IO;
using System.IO.Compression;

public static class LZPSS
{
    public static byte[] compress(byte[] data, int level)
    {
        using (MemoryStream output = new MemoryStream())
        {
            using (DeflateStream deflate = new DeflateStream(output, level > 1 ? CompressionLevel.Optimal : CompressionLevel.Fastest))
                deflate.Write(data, 0, data.Length);
            return output.ToArray();
        }
    }

    public static byte[] decompress(byte[] data)
    {
        using (DeflateStream deflate = new DeflateStream(new MemoryStream(data), CompressionMode.Decompress))
        using (MemoryStream output = new MemoryStream())
        {
            deflate.CopyTo(output);
            return output.ToArray();
        }
    }
}
