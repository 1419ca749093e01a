/*
 * Defines a protobuf-net response with two varint-encoded ints and a string; each is left out of
 * the output when it holds its default value.
 */
using ProtoBuf;

namespace GameRanking.Pack
{
    [ProtoContract]
    public class Response5005Pack
    {
        [ProtoMember(101, IsRequired = false, Name = "gg", DataFormat = DataFormat.TwosComplement)]
        public int gg { get; set; }

        [ProtoMember(102, IsRequired = false, Name = "num", DataFormat = DataFormat.TwosComplement)]
        public int num { get; set; }

        [ProtoMember(103, IsRequired = false, Name = "retMsg", DataFormat = DataFormat.Default)]
        public string retMsg { get; set; }
    }
}
