/*
 * Defines a protobuf-net response contract of flat scalar and string fields, with no nested
 * messages or collections. The members from tag 131 onward use the bare attribute, which keeps
 * IsRequired false and the default format, so they behave like the annotated members above: ints
 * still travel as varints, and unset values are omitted.
 */
using ProtoBuf;

namespace GameRanking.Pack
{
    [ProtoContract]
    public class Response4005Pack
    {
        /// <summary>
        /// TwosComplement writes the int as a plain varint, so small non-negative values take one
        /// or two bytes while any negative value takes ten.
        /// </summary>
        [ProtoMember(101, IsRequired = false, Name = "score", DataFormat = DataFormat.TwosComplement)]
        public int score { get; set; }

        [ProtoMember(102, IsRequired = false, Name = "roomId", DataFormat = DataFormat.TwosComplement)]
        public int roomId { get; set; }

        [ProtoMember(103, IsRequired = false, Name = "orderNo", DataFormat = DataFormat.Default)]
        public string orderNo { get; set; }

        [ProtoMember(116, IsRequired = false, Name = "skinReward", DataFormat = DataFormat.TwosComplement)]
        public int skinReward { get; set; }

        /// <summary>
        /// Encoded as a fixed 32-bit value, as is goldValue below; changing either to Default alters the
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

        /// <summary>
        /// Tags 123 to 129 are not assigned in this class, so any such field in incoming data is
        /// skipped rather than mapped to a property.
        /// </summary>
        [ProtoMember(130, IsRequired = false, Name = "goldValue", DataFormat = DataFormat.FixedSize)]
        public float goldValue { get; set; }
        // Members the client reads or writes.
        [ProtoMember(131)]
        public float delaTime { get; set; }
        [ProtoMember(132)]
        public int nowActivityId { get; set; }
        [ProtoMember(133)]
        public bool ifAddReward { get; set; }
        [ProtoMember(134)]
        public int openType { get; set; }
        [ProtoMember(135)]
        public string imageName0 { get; set; }
        [ProtoMember(136)]
        public string imageName1 { get; set; }
        [ProtoMember(137)]
        public string ImagePanelName { get; set; }
        /// <summary>
        /// A false value is omitted like any other default, so a reader cannot tell an explicit
        /// false from an absent field.
        /// </summary>
        [ProtoMember(138)]
        public int index { get; set; }
    }
}
