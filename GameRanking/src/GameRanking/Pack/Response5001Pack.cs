/*
 * Defines a protobuf-net response carrying two strings, a fixed-size float and a further string.
 * An unset string stays null and is not written at all, so the reader also gets null back.
 */
using ProtoBuf;

namespace GameRanking.Pack
{
    [ProtoContract]
    public class Response5001Pack
    {
        [ProtoMember(101, IsRequired = false, Name = "imageUrl", DataFormat = DataFormat.Default)]
        public string imageUrl { get; set; }

        [ProtoMember(102, IsRequired = false, Name = "vipCoin", DataFormat = DataFormat.FixedSize)]
        public float vipCoin { get; set; }

        [ProtoMember(104, IsRequired = false, Name = "userName", DataFormat = DataFormat.Default)]
        public string userName { get; set; }
        // Members the client reads or writes.
        [ProtoMember(105)]
        public string thirdOrderKey { get; set; }
    }
}
