/*
 * Declares a protobuf-net response with the same five members as Response2004Pack at tags 102 to
 * 106. Three strings follow: nickname, headChar and gender, at tags 107 to 109.
 */
using ProtoBuf;

namespace GameRanking.Pack
{
    [ProtoContract]
    public class Response2005Pack
    {
        private string _n;
        [ProtoMember(102)]
        public string Name
        {
            get { return _n; }
            set { _n = value; }
        }

        /// <summary>
        /// Size is an int, so a missing value decodes as 0, while the string members stay null when
        /// absent.
        /// </summary>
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
        public string nickname { get; set; }
        [ProtoMember(108)]
        public string headChar { get; set; }
        /// <summary>
        /// gender takes tag 109, which Response2004Pack does not declare, so a Response2004Pack
        /// reader skips it as an unknown field.
        /// </summary>
        [ProtoMember(109)]
        public string gender { get; set; }
    }
}
