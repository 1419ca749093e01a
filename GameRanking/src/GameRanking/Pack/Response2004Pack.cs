/*
 * Declares a protobuf-net response with a name, size, two paths and an avatar at tags 102 to 106,
 * then a string uid and an int userId.
 */
using ProtoBuf;

namespace GameRanking.Pack
{
    [ProtoContract]
    public class Response2004Pack
    {
        /// <summary>
        /// Tags 102 to 106 match Response2005Pack member for member in name, type and number.
        /// </summary>
        private string _n;
        [ProtoMember(102)]
        public string Name
        {
            get { return _n; }
            set { _n = value; }
        }

        private int _s;
        [ProtoMember(103)]
        public int Size
        {
            get { return _s; }
            set { _s = value; }
        }

        private string _p;
        [ProtoMember(104)]
        public string Path
        {
            get { return _p; }
            set { _p = value; }
        }

        private string _pc;
        [ProtoMember(105)]
        public string Path2
        {
            get { return _pc; }
            set { _pc = value; }
        }

        private string _a;
        [ProtoMember(106)]
        public string Avatar
        {
            get { return _a; }
            set { _a = value; }
        }
        // Members the client reads or writes.
        [ProtoMember(107)]
        public string uid { get; set; }
        /// <summary>
        /// Tag 108 is an int here but the string headChar in Response2005Pack, so the two messages
        /// agree only through tag 107.
        /// </summary>
        [ProtoMember(108)]
        public int userId { get; set; }
    }
}
