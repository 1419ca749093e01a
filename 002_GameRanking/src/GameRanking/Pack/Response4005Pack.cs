using ProtoBuf;

namespace GameRanking.Pack
{
    /// <summary>
    /// Message whose absent fields decode to their defaults: zero, false or null strings, so zero
    /// cannot be told apart from "not sent".
    /// </summary>
    [ProtoContract]
    public class Response4005Pack
    {
        [ProtoMember(101, IsRequired = false, Name = "score", DataFormat = DataFormat.TwosComplement)]
        public int score { get; set; }

        [ProtoMember(102, IsRequired = false, Name = "roomId", DataFormat = DataFormat.TwosComplement)]
        public int roomId { get; set; }

        [ProtoMember(103, IsRequired = false, Name = "orderNo", DataFormat = DataFormat.Default)]
        public string orderNo { get; set; }

        [ProtoMember(116, IsRequired = false, Name = "skinReward", DataFormat = DataFormat.TwosComplement)]
        public int skinReward { get; set; }

        /// <summary>
        /// Encoded as a fixed 32-bit value, as is shb below; changing either to Default alters the
        /// wire type.
        /// </summary>
        [ProtoMember(117, IsRequired = false, Name = "second", DataFormat = DataFormat.FixedSize)]
        public float second { get; set; }

        [ProtoMember(118, IsRequired = false, Name = "isAlive", DataFormat = DataFormat.Default)]
        public bool isAlive { get; set; }

        [ProtoMember(119, IsRequired = false, Name = "skinId", DataFormat = DataFormat.TwosComplement)]
        public int skinId { get; set; }

        [ProtoMember(120, IsRequired = false, Name = "imageUrl", DataFormat = DataFormat.Default)]
        public string imageUrl { get; set; }

        [ProtoMember(121, IsRequired = false, Name = "title", DataFormat = DataFormat.Default)]
        public string title { get; set; }

        [ProtoMember(122, IsRequired = false, Name = "remark", DataFormat = DataFormat.Default)]
        public string remark { get; set; }

        [ProtoMember(130, IsRequired = false, Name = "shb", DataFormat = DataFormat.FixedSize)]
        public float shb { get; set; }
    }
}
