using System.Collections.Generic;
using ProtoBuf;
using System;

namespace GameRanking.Pack
{
    [ProtoContract]
    public class Response5003Pack
    {
        /// <summary>
        /// Both maps start empty so lookups are safe when the server omits them; a duplicate key in
        /// incoming data is handled by protobuf-net, not here.
        /// </summary>
        public Response5003Pack()
        {
            num1 = new Dictionary<int, int>();
            num2 = new Dictionary<int, int>();
        }

        [ProtoMember(101, IsRequired = false, Name = "nn", DataFormat = DataFormat.TwosComplement)]
        public int nn { get; set; }

        [ProtoMember(102, IsRequired = false, Name = "kk", DataFormat = DataFormat.TwosComplement)]
        public int kk { get; set; }

        [ProtoMember(103, IsRequired = false, Name = "oo", DataFormat = DataFormat.TwosComplement)]
        public int oo { get; set; }

        [ProtoMember(104, IsRequired = false, Name = "mm", DataFormat = DataFormat.Default)]
        public string mm { get; set; }

        [ProtoMember(105, IsRequired = false, Name = "num1", DataFormat = DataFormat.Default)]
        public Dictionary<int, int> num1 { get; set; }

        [ProtoMember(106, IsRequired = false, Name = "num2", DataFormat = DataFormat.Default)]
        public Dictionary<int, int> num2 { get; set; }

        [ProtoMember(110, IsRequired = false, Name = "ff", DataFormat = DataFormat.TwosComplement)]
        public int ff { get; set; }

        [ProtoMember(111, IsRequired = false, Name = "rr", DataFormat = DataFormat.TwosComplement)]
        public int rr { get; set; }

        [ProtoMember(112, IsRequired = false, Name = "yy", DataFormat = DataFormat.TwosComplement)]
        public int yy { get; set; }

        /// <summary>
        /// DateTime with Default format uses protobuf-net's own timestamp encoding, so the server
        /// must write it the same way; an absent value leaves DateTime.MinValue.
        /// </summary>
        [ProtoMember(113, IsRequired = false, Name = "vv", DataFormat = DataFormat.Default)]
        public DateTime vv { get; set; }

        [ProtoMember(114, IsRequired = false, Name = "uu", DataFormat = DataFormat.TwosComplement)]
        public int uu { get; set; }
    }
}
