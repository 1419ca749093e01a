/*
 * Gathers a player's state for a single response: per-activity rank values and rank types, attack
 * and defence values, open/closed flags, profile data such as level, VIP level, avatar, sex and
 * nickname, and a later block of message, danMu and score-ranking fields. Each member is its own
 * protobuf-net field with a tag from 101 to 159; tags key the wire format, so they must stay
 * unique and fixed while names may change. Zero ints, false bools and null strings or arrays are
 * left out of the encoded message, so a reader sees the type's default for each of them.
 */
using System.Collections.Generic;
using ProtoBuf;
namespace GameRanking.Pack
{
	[ProtoContract]
	public class Response2001Pack
	{
        private  int _forageRank;
		
		/// <summary>
		/// Every field key here takes two bytes: tag 101 with the varint wire type gives 101
		/// &lt;&lt; 3 = 808, which is encoded as the bytes 0xA8 0x06; any tag of 16 or more needs
		/// at least two bytes.
		/// </summary>
		[ProtoMember(101,Name=@"forageRank")]
		public  int forageRank
		{
			get { return  _forageRank; }
			set { _forageRank = value; }
		}
        private  int _tradeRank;
		
		[ProtoMember(102,Name=@"tradeRank")]
		public  int tradeRank
		{
			get { return  _tradeRank; }
			set { _tradeRank = value; }
		}
        private  int _huntRank;
		
		[ProtoMember(103,Name=@"huntRank")]
		public  int huntRank
		{
			get { return  _huntRank; }
			set { _huntRank = value; }
		}
        private  int _mineRank;
		
		[ProtoMember(104,Name=@"mineRank")]
		public  int mineRank
		{
			get { return  _mineRank; }
			set { _mineRank = value; }
		}
        private  int _woodRank;
		
		[ProtoMember(105,Name=@"woodRank")]
		public  int woodRank
		{
			get { return  _woodRank; }
			set { _woodRank = value; }
		}
        private  int _agricultureRank;
		
		[ProtoMember(106,Name=@"agricultureRank")]
		public  int agricultureRank
		{
			get { return  _agricultureRank; }
			set { _agricultureRank = value; }
		}
        private  int _forestryRank;
		
		[ProtoMember(107,Name=@"forestryRank")]
		public  int forestryRank
		{
			get { return  _forestryRank; }
			set { _forestryRank = value; }
		}
        private  int _fishRank;
		
		[ProtoMember(108,Name=@"fishRank")]
		public  int fishRank
		{
			get { return  _fishRank; }
			set { _fishRank = value; }
		}
        private  int _forageRankType;
		
		[ProtoMember(109,Name=@"forageRankType")]
		public  int forageRankType
		{
			get { return  _forageRankType; }
			set { _forageRankType = value; }
		}
        private  int _tradeRankType;
		
		[ProtoMember(110,Name=@"tradeRankType")]
		public  int tradeRankType
		{
			get { return  _tradeRankType; }
			set { _tradeRankType = value; }
		}
        private  int _huntRankType;
		
		[ProtoMember(111,Name=@"huntRankType")]
		public  int huntRankType
		{
			get { return  _huntRankType; }
			set { _huntRankType = value; }
		}
        private  int _mineRankType;
		
		[ProtoMember(112,Name=@"mineRankType")]
		public  int mineRankType
		{
			get { return  _mineRankType; }
			set { _mineRankType = value; }
		}
        private  int _woodRankType;
		
		[ProtoMember(113,Name=@"woodRankType")]
		public  int woodRankType
		{
			get { return  _woodRankType; }
			set { _woodRankType = value; }
		}
        /// <summary>
        /// attackValue and defenceValue are floats written as fixed 32-bit values, so each one
        /// takes four bytes plus its key when non-zero and keeps only float precision, about seven
        /// significant digits.
        /// </summary>
        private  float _attackValue;
		
		[ProtoMember(114,Name=@"attackValue")]
		public  float attackValue
		{
			get { return  _attackValue; }
			set { _attackValue = value; }
		}
        private  float _defenceValue;
		
		[ProtoMember(115,Name=@"defenceValue")]
		public  float defenceValue
		{
			get { return  _defenceValue; }
			set { _defenceValue = value; }
		}
        private  bool _isOpenSwap;
		
		[ProtoMember(116,Name=@"isOpenSwap")]
		public  bool isOpenSwap
		{
			get { return  _isOpenSwap; }
			set { _isOpenSwap = value; }
		}
        private  bool _isOpenSwapForage;
		
		[ProtoMember(117,Name=@"isOpenSwapForage")]
		public  bool isOpenSwapForage
		{
			get { return  _isOpenSwapForage; }
			set { _isOpenSwapForage = value; }
		}
        private  int _favour;
		
		[ProtoMember(120,Name=@"favour")]
		public  int favour
		{
			get { return  _favour; }
			set { _favour = value; }
		}
        private  int _vipLevel;
		
		[ProtoMember(121,Name=@"vipLevel")]
		public  int vipLevel
		{
			get { return  _vipLevel; }
			set { _vipLevel = value; }
		}
        private  int _star;
		
		[ProtoMember(122,Name=@"star")]
		public  int star
		{
			get { return  _star; }
			set { _star = value; }
		}
        /// <summary>
        /// head is written as a single length-delimited bytes field holding the raw array; a null
        /// array is skipped and arrives as null.
        /// </summary>
        private  byte[] _head;
		
		[ProtoMember(123,Name=@"head")]
		public  byte[] head
		{
			get { return  _head; }
			set { _head = value; }
		}
        private  int _roleLevel;
		
		[ProtoMember(124,Name=@"roleLevel")]
		public  int roleLevel
		{
			get { return  _roleLevel; }
			set { _roleLevel = value; }
		}
        private  int _clanRank;
		
		[ProtoMember(125,Name=@"clanRank")]
		public  int clanRank
		{
			get { return  _clanRank; }
			set { _clanRank = value; }
		}
        private  int _clanLevel;
		
		[ProtoMember(126,Name=@"clanLevel")]
		public  int clanLevel
		{
			get { return  _clanLevel; }
			set { _clanLevel = value; }
		}
        private  string _headpic;
		
		/// <summary>
		/// headpic is a string here, while Request5013Pack declares headpic as an int; the two
		/// contracts are independent, so code moving a value between them must convert it.
		/// </summary>
		[ProtoMember(127,Name=@"headpic")]
		public  string headpic
		{
			get { return  _headpic; }
			set { _headpic = value; }
		}
        private  short _sex;
		
		/// <summary>
		/// sex is a short, encoded as a varint just like the int fields.
		/// </summary>
		[ProtoMember(128,Name=@"sex")]
		public  short sex
		{
			get { return  _sex; }
			set { _sex = value; }
		}
        private  string _nickName;
		
		[ProtoMember(130,Name=@"nickName")]
		public  string nickName
		{
			get { return  _nickName; }
			set { _nickName = value; }
		}
        /// <summary>
        /// fashionList and msgList start empty from their initializers, and received items are
        /// appended to them, so after a read they are empty rather than null when nothing was sent.
        /// </summary>
        private List<string> _fashionList = new List<string>();
		
		[ProtoMember(131,Name=@"fashionList", DataFormat = DataFormat.Default)]
		public  List<string> fashionList
		{
			get { return  _fashionList; }
            set { _fashionList = value; }
		}
        private  bool _taxOpen;
		
		[ProtoMember(132,Name=@"taxOpen")]
		public  bool taxOpen
		{
			get { return  _taxOpen; }
			set { _taxOpen = value; }
		}
        private  bool _isOpenStall;
		
		[ProtoMember(133,Name=@"isOpenStall")]
		public  bool isOpenStall
		{
			get { return  _isOpenStall; }
			set { _isOpenStall = value; }
		}
        private  bool _isOpenStallForage;
		
		[ProtoMember(134,Name=@"isOpenStallForage")]
		public  bool isOpenStallForage
		{
			get { return  _isOpenStallForage; }
			set { _isOpenStallForage = value; }
		}
        private  string _position;
		
		[ProtoMember(135,Name=@"position")]
		public  string position
		{
			get { return  _position; }
			set { _position = value; }
		}
		// Members the client reads or writes.
		[ProtoMember(136)]
		public string fishTokenCode { get; set; }
		/// <summary>
		/// posTime and userDataInterval are also fixed 32-bit floats, not varints.
		/// </summary>
		[ProtoMember(137)]
		public float posTime { get; set; }
		[ProtoMember(138)]
		public float userDataInterval { get; set; }
		[ProtoMember(139)]
		public List<string> msgList { get; set; } = new List<string>();
		[ProtoMember(140)]
		public int nationFishRed { get; set; }
		[ProtoMember(141)]
		public int danMuGiftCount { get; set; }
		[ProtoMember(142)]
		public bool notifyActivityOnePiece { get; set; }
		/// <summary>
		/// auditVersion and the other bool flags cost nothing when false, because false is the
		/// default and is left out.
		/// </summary>
		[ProtoMember(143)]
		public bool auditVersion { get; set; }
		[ProtoMember(144)]
		public bool notifyOnlineReward { get; set; }
		[ProtoMember(145)]
		public int sysMsgOrderBegin { get; set; }
		[ProtoMember(146)]
		public int sysMsgIndex { get; set; }
		[ProtoMember(147)]
		public int initDanMuCount { get; set; }
		[ProtoMember(148)]
		public int danMuCostGolds { get; set; }
		/// <summary>
		/// danMuData, like head, is a raw byte array sent as one length-delimited field; its layout
		/// is opaque at this level.
		/// </summary>
		[ProtoMember(149)]
		public byte[] danMuData { get; set; }
		[ProtoMember(150)]
		public int rankId { get; set; }
		/// <summary>
		/// localScore and the ranking ints after it are independent fields that nothing here orders
		/// or cross-checks, and a value of 0 cannot be told apart from an unset one on the wire.
		/// </summary>
		[ProtoMember(151)]
		public int localScore { get; set; }
		[ProtoMember(152)]
		public int localFishScoreRanking { get; set; }
		[ProtoMember(153)]
		public int localOneShotScoreRanking { get; set; }
		[ProtoMember(154)]
		public int localScoreRanking { get; set; }
		[ProtoMember(155)]
		public int fireScoreRanking { get; set; }
		[ProtoMember(156)]
		public int fishScoreRanking { get; set; }
		[ProtoMember(157)]
		public int fishGoldRanking { get; set; }
		[ProtoMember(158)]
		public int fireGoldRanking { get; set; }
		[ProtoMember(159)]
		public int skillRanking { get; set; }
	}
}
