/*
 * Defines the record nested in Response4004Pack's list, where each entry is written as a
 * length-delimited sub-message under that list's tag. Its own tags start at 121 and are numbered
 * apart from the outer message, so they can reuse numbers found there without conflict.
 */
using ProtoBuf;

namespace GameRanking.Pack
{
    [ProtoContract]
    public class RewardUserData
    {
        [ProtoMember(121, IsRequired = false, Name = "roomId", DataFormat = DataFormat.TwosComplement)]
        public int roomId { get; set; }

        [ProtoMember(122, IsRequired = false, Name = "userName", DataFormat = DataFormat.Default)]
        public string userName { get; set; }

        [ProtoMember(123, IsRequired = false, Name = "userHeadImageUrl", DataFormat = DataFormat.Default)]
        public float userHeadImageUrl { get; set; }

        [ProtoMember(124, IsRequired = false, Name = "battleRoomName", DataFormat = DataFormat.Default)]
        public string battleRoomName { get; set; }

        [ProtoMember(125, IsRequired = false, Name = "game_user_id", DataFormat = DataFormat.Default)]
        public string game_user_id { get; set; }

        /// <summary>
        /// A zero score is omitted from the output and reads back as zero.
        /// </summary>
        [ProtoMember(126, IsRequired = false, Name = "userSocre", DataFormat = DataFormat.TwosComplement)]
        public int userSocre { get; set; }

        [ProtoMember(127, IsRequired = false, Name = "orderNo", DataFormat = DataFormat.Default)]
        public string orderNo { get; set; }

        [ProtoMember(128, IsRequired = false, Name = "userSkinReward", DataFormat = DataFormat.Default)]
        public string userSkinReward { get; set; }
        // Members the client reads or writes.
        [ProtoMember(129)]
        public float fishValue { get; set; }
        /// <summary>
        /// Bare ProtoMember attributes like this one keep IsRequired false and the default format,
        /// so these members follow the same omit-when-default rule as the annotated members above.
        /// </summary>
        [ProtoMember(130)]
        public int createTime { get; set; }
        [ProtoMember(131)]
        public string nickName { get; set; }
        [ProtoMember(132)]
        public string openId { get; set; }
        [ProtoMember(133)]
        public string region { get; set; }
        [ProtoMember(134)]
        public int redHeadChar { get; set; }
    }
}
