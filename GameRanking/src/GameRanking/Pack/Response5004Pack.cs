/*
 * Declares a protobuf-net reply of seven optional fields mixing counts, a fixed-size float and a
 * timestamp, with no logic of its own; decoding fills only the properties the server sent and
 * leaves the others at zero or their defaults.
 */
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
        [ProtoMember(101, IsRequired = false, Name = "nationFishRed", DataFormat = DataFormat.TwosComplement)]
        public int nationFishRed { get; set; }

        [ProtoMember(102, IsRequired = false, Name = "danMuGiftCount", DataFormat = DataFormat.TwosComplement)]
        public int danMuGiftCount { get; set; }

        /// <summary>
        /// FixedSize sends four raw bytes, so the sender must write field 103 as a fixed 32-bit
        /// value to match.
        /// </summary>
        [ProtoMember(103, IsRequired = false, Name = "onlineRewardTime", DataFormat = DataFormat.FixedSize)]
        public float onlineRewardTime { get; set; }

        [ProtoMember(104, IsRequired = false, Name = "lastServerTime", DataFormat = DataFormat.Default)]
        public DateTime lastServerTime { get; set; }

        [ProtoMember(110, IsRequired = false, Name = "onlineReward", DataFormat = DataFormat.TwosComplement)]
        public int onlineReward { get; set; }

        [ProtoMember(111, IsRequired = false, Name = "onlineGold", DataFormat = DataFormat.TwosComplement)]
        public int onlineGold { get; set; }

        /// <summary>
        /// Field numbers jump from 104 to 110, so 105 to 109 are free on this message.
        /// </summary>
        [ProtoMember(112, IsRequired = false, Name = "hh", DataFormat = DataFormat.TwosComplement)]
        public int hh { get; set; }
    }
}
