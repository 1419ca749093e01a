/*
 * Declares a protobuf-net reply of six optional fields with no logic of its own, so decoding fills
 * only the properties the server sent and leaves the rest at their defaults.
 */
using ProtoBuf;

namespace GameRanking.Pack
{
    /// <summary>
    /// Both floats here use FixedSize; numbers 105 and 107 to 109 are unused on this message.
    /// </summary>
    [ProtoContract]
    public class Response5002Pack
    {
        /// <summary>
        /// An absent isSuccess reads as false, the same as an explicit false.
        /// </summary>
        [ProtoMember(101, IsRequired = false, Name = "isSuccess", DataFormat = DataFormat.Default)]
        public bool isSuccess { get; set; }

        [ProtoMember(102, IsRequired = false, Name = "orderId", DataFormat = DataFormat.Default)]
        public string orderId { get; set; }

        /// <summary>
        /// TwosComplement writes charge as a plain varint, so a negative value takes ten bytes on
        /// the wire.
        /// </summary>
        [ProtoMember(103, IsRequired = false, Name = "charge", DataFormat = DataFormat.TwosComplement)]
        public int charge { get; set; }

        [ProtoMember(104, IsRequired = false, Name = "diamond", DataFormat = DataFormat.FixedSize)]
        public float diamond { get; set; }

        [ProtoMember(106, IsRequired = false, Name = "im", DataFormat = DataFormat.Default)]
        public string im { get; set; }

        [ProtoMember(110, IsRequired = false, Name = "cc", DataFormat = DataFormat.FixedSize)]
        public float cc { get; set; }
    }
}
