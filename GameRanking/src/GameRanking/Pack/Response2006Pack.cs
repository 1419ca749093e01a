/*
 * A protobuf-net contract that carries one player's ranking reply: counts, ranks, timings,
 * identity strings, zone data, opaque byte blocks and a set of per-category rankings. It has no
 * logic of its own, since each property only reads or writes its private field or auto-property,
 * and the serializer maps them to tag numbers. Decoding fills only the tags present in the
 * message, so absent ints, longs and floats stay 0 and absent strings and arrays stay null. Tag
 * numbers, not property names or declaration order, define the wire format, so a rename leaves the
 * bytes unchanged but a renumbering changes them.
 */
using System;
using ProtoBuf;

namespace GameRanking.Pack
{
    /// <summary>
    /// Personal ranking result. Tags run 101-116, then resume at 128-136; numbers 117-127 are
    /// unused here and can only be taken if the peer agrees.
    /// </summary>
    [ProtoContract]
    public class Response2006Pack
    {
        /// <summary>
        /// NumPlayerVersion takes tag 101, the lowest in this contract, whereas Response2003Pack
        /// starts its Version at 102, so the two replies do not share a version tag.
        /// </summary>
        private int _npv;
        [ProtoMember(101)]
        public int NumPlayerVersion
        {
            get { return _npv; }
            set { _npv = value; }
        }

        private int _cnt;
        [ProtoMember(102)]
        public int Count
        {
            get { return _cnt; }
            set { _cnt = value; }
        }

        /// <summary>
        /// Rank and WorldRank are separate tags, and a decoded 0 does not show whether the sender
        /// set a rank of zero or left the tag out.
        /// </summary>
        private int _r;
        [ProtoMember(103)]
        public int Rank
        {
            get { return _r; }
            set { _r = value; }
        }

        private int _wr;
        [ProtoMember(104)]
        public int WorldRank
        {
            get { return _wr; }
            set { _wr = value; }
        }

        /// <summary>
        /// SecondRank and WorldSecondRank at 105 and 106 repeat the pair at 103 and 104 with the
        /// same int type.
        /// </summary>
        private int _secondRank;
        [ProtoMember(105)]
        public int SecondRank
        {
            get { return _secondRank; }
            set { _secondRank = value; }
        }

        private int _wsr;
        [ProtoMember(106)]
        public int WorldSecondRank
        {
            get { return _wsr; }
            set { _wsr = value; }
        }

        /// <summary>
        /// Minute and Second are separate ints; a total in seconds is Minute*60+Second, for example
        /// 2 and 15 give 135.
        /// </summary>
        private int _min;
        [ProtoMember(107)]
        public int Minute
        {
            get { return _min; }
            set { _min = value; }
        }

        private int _sec;
        [ProtoMember(108)]
        public int Second
        {
            get { return _sec; }
            set { _sec = value; }
        }

        /// <summary>
        /// DeathCount through Score (109 to 112) are plain ints, so any count or score above
        /// 2147483647 cannot be carried.
        /// </summary>
        private int _deathCount;
        [ProtoMember(109)]
        public int DeathCount
        {
            get { return _deathCount; }
            set { _deathCount = value; }
        }

        private int _skillNum;
        [ProtoMember(110)]
        public int SkillNum
        {
            get { return _skillNum; }
            set { _skillNum = value; }
        }

        private int _playerNum;
        [ProtoMember(111)]
        public int PlayerNum
        {
            get { return _playerNum; }
            set { _playerNum = value; }
        }

        private int _score;
        [ProtoMember(112)]
        public int Score
        {
            get { return _score; }
            set { _score = value; }
        }

        /// <summary>
        /// Name at 113 is a separate tag from HeroName at 128 and nickName at 150, and setting one
        /// leaves the others unchanged.
        /// </summary>
        private string _n;
        [ProtoMember(113)]
        public string Name
        {
            get { return _n; }
            set { _n = value; }
        }

        /// <summary>
        /// A 64-bit value, so it keeps identifiers beyond the int range used by the other numeric
        /// fields.
        /// </summary>
        private long _g;
        [ProtoMember(114)]
        public long Guid
        {
            get { return _g; }
            set { _g = value; }
        }

        /// <summary>
        /// The byte arrays are passed through undecoded; they are null when their tag is absent,
        /// not empty.
        /// </summary>
        private byte[] _rd;
        [ProtoMember(115)]
        public byte[] RawData
        {
            get { return _rd; }
            set { _rd = value; }
        }

        private byte[] _cd;
        [ProtoMember(116)]
        public byte[] ConstData
        {
            get { return _cd; }
            set { _cd = value; }
        }
        /// <summary>
        /// HeroName is the first member after the gap, so a decoder reads tag 116 and then tag 128
        /// with nothing between them.
        /// </summary>
        private string _hn;
        [ProtoMember(128)]
        public string HeroName
        {
            get { return _hn; }
            set { _hn = value; }
        }

        /// <summary>
        /// The lower-case property names are kept as they are; the wire uses only tag numbers 129
        /// and 130, not names.
        /// </summary>
        private string _zli;
        [ProtoMember(129)]
        public string zoneLineID
        {
            get { return _zli; }
            set { _zli = value; }
        }

        private string _zln;
        [ProtoMember(130)]
        public string zoneLineName
        {
            get { return _zln; }
            set { _zln = value; }
        }

        /// <summary>
        /// The only float in this contract; it has 32-bit precision, so large values lose
        /// fractional parts.
        /// </summary>
        private float _ewts;
        [ProtoMember(131)]
        public float ElapsedWallTimeSince
        {
            get { return _ewts; }
            set { _ewts = value; }
        }

        /// <summary>
        /// MagicQi through DaojoSecond (132 to 136) are independent ints, and nothing here links
        /// Daojo to DaojoSecond.
        /// </summary>
        private int _magicqi;
        [ProtoMember(132)]
        public int MagicQi
        {
            get { return _magicqi; }
            set { _magicqi = value; }
        }

        private int _perceivesoul;
        [ProtoMember(133)]
        public int PerceiveSoul
        {
            get { return _perceivesoul; }
            set { _perceivesoul = value; }
        }

        private int _deathManor;
        [ProtoMember(134)]
        public int DeathManor
        {
            get { return _deathManor; }
            set { _deathManor = value; }
        }

        private int _daojo;
        [ProtoMember(135)]
        public int Daojo
        {
            get { return _daojo; }
            set { _daojo = value; }
        }

        private int _daojos;
        [ProtoMember(136)]
        public int DaojoSecond
        {
            get { return _daojos; }
            set { _daojos = value; }
        }
        // Members the client reads or writes.
        [ProtoMember(137)]
        public int rankId { get; set; }
        /// <summary>
        /// The auto-properties from rankId at 137 through fireRankList at 160 run without gaps, so
        /// the next free tag above them is 161.
        /// </summary>
        [ProtoMember(138)]
        public int fishRedRanking { get; set; }
        [ProtoMember(139)]
        public int fireScoreRanking { get; set; }
        [ProtoMember(140)]
        public int fishScoreRanking { get; set; }
        [ProtoMember(141)]
        public int fishGoldRanking { get; set; }
        [ProtoMember(142)]
        public int fireGoldRanking { get; set; }
        [ProtoMember(143)]
        public int oneShotRanking { get; set; }
        [ProtoMember(144)]
        public int catchRanking { get; set; }
        [ProtoMember(145)]
        public int bigFishRanking { get; set; }
        [ProtoMember(146)]
        public int skillRanking { get; set; }
        [ProtoMember(147)]
        public int nationFishRed { get; set; }
        [ProtoMember(148)]
        public int nationFire { get; set; }
        /// <summary>
        /// goldLevel is a string among int rankings, so its content is not parsed or checked as a
        /// number here.
        /// </summary>
        [ProtoMember(149)]
        public string goldLevel { get; set; }
        [ProtoMember(150)]
        public string nickName { get; set; }
        [ProtoMember(151)]
        public string region { get; set; }
        [ProtoMember(152)]
        public string headChar { get; set; }
        /// <summary>
        /// stateInterval is a 32-bit float, the same type as ElapsedWallTimeSince at 131.
        /// </summary>
        [ProtoMember(153)]
        public float stateInterval { get; set; }
        [ProtoMember(154)]
        public int skillCountRanking { get; set; }
        [ProtoMember(155)]
        public int skillLastRanking { get; set; }
        [ProtoMember(156)]
        public int skillNumkillRanking { get; set; }
        [ProtoMember(157)]
        public int skillRewardRanking { get; set; }
        /// <summary>
        /// rankList is a single string, not a list type, so any structure inside it is handled by
        /// whatever code reads it.
        /// </summary>
        [ProtoMember(158)]
        public string rankList { get; set; }
        /// <summary>
        /// fishRankList and fireRankList are raw byte arrays left undecoded here, and they stay
        /// null when absent, in the same way as the earlier byte arrays.
        /// </summary>
        [ProtoMember(159)]
        public byte[] fishRankList { get; set; }
        [ProtoMember(160)]
        public byte[] fireRankList { get; set; }
    }
}
