using ProtoBuf;

namespace GameRanking.Pack
{
    /// <summary>
    /// Both floats here use FixedSize; numbers 105 and 107 to 109 are unused on this message.
    /// </summary>
    [ProtoContract]
    public class Response5002Pack
    {
        [ProtoMember(101, IsRequired = false, Name = "bo", DataFormat = DataFormat.Default)]
        public bool bo { get; set; }

        [ProtoMember(102, IsRequired = false, Name = "op", DataFormat = DataFormat.Default)]
        public string op { get; set; }

        [ProtoMember(103, IsRequired = false, Name = "aa", DataFormat = DataFormat.TwosComplement)]
        public int aa { get; set; }

        [ProtoMember(104, IsRequired = false, Name = "ss", DataFormat = DataFormat.FixedSize)]
        public float ss { get; set; }

        [ProtoMember(106, IsRequired = false, Name = "im", DataFormat = DataFormat.Default)]
        public string im { get; set; }

        [ProtoMember(110, IsRequired = false, Name = "cc", DataFormat = DataFormat.FixedSize)]
        public float cc { get; set; }
    }
}
