/*
 * Declares one protobuf-net response message. It holds twelve int version counters (tags 101 to
 * 112), four strings and a long timestamp, plus eight RankItem lists under tags 120 to 127. The
 * constructor fills the lists so readers never meet null there, while the string members stay null
 * until they are assigned or decoded. Tags 115 to 119 are unused between NewTime and the list
 * block. Only the tag numbers, not the property names or their order, decide what a client
 * decodes.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameRanking.Pack
{
    [ProtoContract]
    public class Response2002Pack
    {
        /// <summary>
        /// Creates all eight lists empty. protobuf-net adds decoded items into whatever list the
        /// property already holds, so an absent or empty field still leaves an empty list rather
        /// than null.
        /// </summary>
        public Response2002Pack()
        {
            RankList1 = new List<RankItem>();
            RankList2 = new List<RankItem>();
            RankList3 = new List<RankItem>();
            RankList4 = new List<RankItem>();
            RankList5 = new List<RankItem>();
            RankList6 = new List<RankItem>();
            RankList7 = new List<RankItem>();
            RankList8 = new List<RankItem>();
        }

        /// <summary>
        /// The version counters at tags 101 to 112 are plain ints. An unset counter reads as 0, so
        /// a reader comparing versions sees no difference between 0 and absent.
        /// </summary>
        private int _hn;
        [ProtoMember(101)]
        public int HeroNameVersion
        {
            get { return _hn; }
            set { _hn = value; }
        }

        private int _hi;
        [ProtoMember(102)]
        public int HeroImageVersion
        {
            get { return _hi; }
            set { _hi = value; }
        }

        private int _hp;
        [ProtoMember(103)]
        public int HeroPropertyVersion
        {
            get { return _hp; }
            set { _hp = value; }
        }

        private int _ea;
        [ProtoMember(104)]
        public int EvaluateAvgVersion
        {
            get { return _ea; }
            set { _ea = value; }
        }

        private int _gs;
        [ProtoMember(105)]
        public int GameScoreVersion
        {
            get { return _gs; }
            set { _gs = value; }
        }

        private int _tce;
        [ProtoMember(106)]
        public int TotalCostToEXPVersion
        {
            get { return _tce; }
            set { _tce = value; }
        }
        private int _tceGet;
        [ProtoMember(107)]
        public int TotalCostToEXPVersionGet
        {
            get { return _tceGet; }
            set { _tceGet = value; }
        }
        /// <summary>
        /// TotalCostToIDVersionGet and TotalCostToIDVersionUpdate continue the run at tags 108 and
        /// 109. Only the tag travels, so renaming a property keeps existing clients compatible,
        /// while changing its tag does not.
        /// </summary>
        private int _tceID;
        [ProtoMember(108)]
        public int TotalCostToIDVersionGet
        {
            get { return _tceID; }
            set { _tceID = value; }
        }
        private int _tceUpdate;
        [ProtoMember(109)]
        public int TotalCostToIDVersionUpdate
        {
            get { return _tceUpdate; }
            set { _tceUpdate = value; }
        }

        private int _tceMedal;
        [ProtoMember(110)]
        public int TotalCostToEXPVersionGetMedal
        {
            get { return _tceMedal; }
            set { _tceMedal = value; }
        }

        private int _gsv;
        [ProtoMember(111)]
        public int GameScoreVersionGet
        {
            get { return _gsv; }
            set { _gsv = value; }
        }

        private int _gsm;
        [ProtoMember(112)]
        public int GameScoreVersionGetMedal
        {
            get { return _gsm; }
            set { _gsm = value; }
        }
        /// <summary>
        /// MonthFrom has no initial value, so it stays null unless it is set or present in the
        /// decoded payload.
        /// </summary>
        private string _mf;
        [ProtoMember(113)] 
        public string MonthFrom
        {
            get { return _mf; }
            set { _mf = value; }
        }

        /// <summary>
        /// NewTime is a long under tag 114. Its 0 start equals the default a long takes anyway, so
        /// an unset value and zero look the same to a reader.
        /// </summary>
        private long _nt = 0;
        [ProtoMember(114)]
        public long NewTime
        {
            get { return _nt; }
            set { _nt = value; }
        }
        
        /// <summary>
        /// RankList1 to RankList4 share tags 120 to 123 with RankItemList. Assigning null through a
        /// setter removes the non-null state the constructor set up.
        /// </summary>
        private List<RankItem> _l1;
        [ProtoMember(120)]
        public List<RankItem> RankList1
        {
            get { return _l1; }
            set { _l1 = value; }
        }

        private List<RankItem> _l2;
        [ProtoMember(121)]
        public List<RankItem> RankList2
        {
            get { return _l2; }
            set { _l2 = value; }
        }

        private List<RankItem> _l3;
        [ProtoMember(122)]
        public List<RankItem> RankList3
        {
            get { return _l3; }
            set { _l3 = value; }
        }

        private List<RankItem> _l4;
        [ProtoMember(123)]
        public List<RankItem> RankList4
        {
            get { return _l4; }
            set { _l4 = value; }
        }

        private List<RankItem> _l5;
        [ProtoMember(124)]
        public List<RankItem> RankList5
        {
            get { return _l5; }
            set { _l5 = value; }
        }

        private List<RankItem> _l6;
        [ProtoMember(125)]
        public List<RankItem> RankList6
        {
            get { return _l6; }
            set { _l6 = value; }
        }

        private List<RankItem> _l7;
        [ProtoMember(126)]
        public List<RankItem> RankList7
        {
            get { return _l7; }
            set { _l7 = value; }
        }
        private List<RankItem> _l8;
        [ProtoMember(127)]
        public List<RankItem> RankList8
        {
            get { return _l8; }
            set { _l8 = value; }
        }
        /// <summary>
        /// DateUpdate, ImageStamp and SellPriceRound3 follow the list block at tags 128 to 130.
        /// Like MonthFrom, they start out null.
        /// </summary>
        private string _du;
        [ProtoMember(128)]
        public string DateUpdate
        {
            get { return _du; }
            set { _du = value; }
        }

        private string _imgS;
        [ProtoMember(129)]
        public string ImageStamp
        {
            get { return _imgS; }
            set { _imgS = value; }
        }

        private string _spr;
        [ProtoMember(130)]
        public string SellPriceRound3
        {
            get { return _spr; }
            set { _spr = value; }
        }

    }
}
