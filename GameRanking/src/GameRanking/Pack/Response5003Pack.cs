/*
 * Defines a protobuf-net response with int counters, a string, two int-to-int maps and a DateTime.
 * The constructor creates both maps so that they start non-null on both the writing and the
 * reading side. Each map is written as repeated key/value entries, and an empty map writes
 * nothing.
 */
using System.Collections.Generic;
using ProtoBuf;
using System;

namespace GameRanking.Pack
{
    [ProtoContract]
    public class Response5003Pack
    {
        public Response5003Pack()
        {
            loginRewardDone = new Dictionary<int, int>();
            onlineRewardDone = new Dictionary<int, int>();
        }

        [ProtoMember(101, IsRequired = false, Name = "code", DataFormat = DataFormat.TwosComplement)]
        public int code { get; set; }

        [ProtoMember(102, IsRequired = false, Name = "nationFishRed", DataFormat = DataFormat.TwosComplement)]
        public int nationFishRed { get; set; }

        [ProtoMember(103, IsRequired = false, Name = "danMuGiftCount", DataFormat = DataFormat.TwosComplement)]
        public int danMuGiftCount { get; set; }

        [ProtoMember(104, IsRequired = false, Name = "mm", DataFormat = DataFormat.Default)]
        public string mm { get; set; }

        /// <summary>
        /// Dictionary enumeration order is unspecified, unlike the SortedDictionary in
        /// Response4004Pack, so the order of entries on the wire is not guaranteed.
        /// </summary>
        [ProtoMember(105, IsRequired = false, Name = "loginRewardDone", DataFormat = DataFormat.Default)]
        public Dictionary<int, int> loginRewardDone { get; set; }

        [ProtoMember(106, IsRequired = false, Name = "onlineRewardDone", DataFormat = DataFormat.Default)]
        public Dictionary<int, int> onlineRewardDone { get; set; }

        [ProtoMember(110, IsRequired = false, Name = "loginGoldReward", DataFormat = DataFormat.TwosComplement)]
        public int loginGoldReward { get; set; }

        [ProtoMember(111, IsRequired = false, Name = "todayLoginDiamondReward", DataFormat = DataFormat.TwosComplement)]
        public int todayLoginDiamondReward { get; set; }

        [ProtoMember(112, IsRequired = false, Name = "monthlyCardGold", DataFormat = DataFormat.TwosComplement)]
        public int monthlyCardGold { get; set; }

        /// <summary>
        /// DateTime has no protobuf scalar type, so protobuf-net writes it in its own nested
        /// encoding, and the peer must decode it with the same convention.
        /// </summary>
        [ProtoMember(113, IsRequired = false, Name = "monthlyCardEnd", DataFormat = DataFormat.Default)]
        public DateTime monthlyCardEnd { get; set; }

        [ProtoMember(114, IsRequired = false, Name = "redPacketCost", DataFormat = DataFormat.TwosComplement)]
        public int redPacketCost { get; set; }
    }
}
