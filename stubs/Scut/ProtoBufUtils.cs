// Stand-in for the Scut network client library: ProtoBufUtils in the two namespaces the game's files
// import, over protobuf-net. Written from the game's callers.
using System.IO;

namespace SelmeTro.Framework.Common.Serialization
{
    public static class ProtoBufUtils
    {
        /// <summary>The flag is accepted and has no effect.</summary>
        public static byte[] Serialize(object value, bool flag)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                ProtoBuf.Serializer.NonGeneric.Serialize(stream, value);
                return stream.ToArray();
            }
        }

        /// <summary>Null or empty bytes give a new T.</summary>
        public static T Deserialize<T>(byte[] data)
        {
            return ProtoBuf.Serializer.Deserialize<T>(new MemoryStream(data ?? new byte[0]));
        }
    }
}

namespace ZyGames.Framework.Common.Serialization
{
    public static class ProtoBufUtils
    {
        public static T Deserialize<T>(byte[] data)
        {
            return SelmeTro.Framework.Common.Serialization.ProtoBufUtils.Deserialize<T>(data);
        }
    }
}
