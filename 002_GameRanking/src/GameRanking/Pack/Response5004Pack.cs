using ProtoBuf;
using System;

namespace GameRanking.Pack
{
    /// <summary>
    /// Carries a DateTime with the same protobuf-net encoding rule as the 5003 reply; absent it
    /// stays DateTime.MinValue.
    /// </summary>
    [ProtoContract]
    public class Response5004Pack
    {
        [ProtoMember(101, IsRequired = false, Name = "cc", DataFormat = DataFormat.TwosComplement)]
        public int cc { get; set; }

        [ProtoMember(102, IsRequired = false, Name = "bb", DataFormat = DataFormat.TwosComplement)]
        public int bb { get; set; }

        [ProtoMember(103, IsRequired = false, Name = "gg", DataFormat = DataFormat.FixedSize)]
        public float gg { get; set; }

        [ProtoMember(104, IsRequired = false, Name = "dd", DataFormat = DataFormat.Default)]
        public DateTime dd { get; set; }

        [ProtoMember(110, IsRequired = false, Name = "ee", DataFormat = DataFormat.TwosComplement)]
        public int ee { get; set; }

        [ProtoMember(111, IsRequired = false, Name = "pp", DataFormat = DataFormat.TwosComplement)]
        public int pp { get; set; }

        [ProtoMember(112, IsRequired = false, Name = "hh", DataFormat = DataFormat.TwosComplement)]
        public int hh { get; set; }
    }
}
