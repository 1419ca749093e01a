/*
 * Declares a short protobuf-net response: a version, two counts, a result string and three ints,
 * tagged 102 to 108.
 */
using System;
using ProtoBuf;

namespace GameRanking.Pack
{
    [ProtoContract]
    public class Response2003Pack
    {
        /// <summary>
        /// Numbering starts at 102, leaving 101 unused. Any int left unset decodes as 0.
        /// </summary>
        private int _v;
        [ProtoMember(102)]
        public int Version
        {
            get { return _v; }
            set { _v = value; }
        }

        private int _hpn;
        [ProtoMember(103)]
        public int HeroPlayingNum
        {
            get { return _hpn; }
            set { _hpn = value; }
        }

        private int _hoc;
        [ProtoMember(104)]
        public int HeroOnlineCount
        {
            get { return _hoc; }
            set { _hoc = value; }
        }

        private string _msg;
        [ProtoMember(105)]
        public string Result
        {
            get { return _msg; }
            set { _msg = value; }
        }
        // Members the client reads or writes.
        [ProtoMember(106)]
        public int rankId { get; set; }
        /// <summary>
        /// Auto-properties serialize the same way as the backed ones, because only the ProtoMember
        /// tag matters on the wire.
        /// </summary>
        [ProtoMember(107)]
        public int goldNum { get; set; }
        [ProtoMember(108)]
        public int diamondNum { get; set; }
    }
}
