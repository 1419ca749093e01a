/*
 * Holds one leaderboard upload as a protobuf-net contract: server details, user and game identity,
 * score and timing, four wealth values, a hero string, and more settings from tag 152. Tags are
 * spread out with gaps, which protobuf allows. No property checks or converts what it stores, so
 * every limit stated in the comments is left to the sender and the receiver.
 */
using ProtoBuf;
using Request;

namespace GameRanking.Pack
{
	/// <summary>
	/// 上传游戏排行榜数据
	/// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
	public class Request4001Pack
	{
	    public Request4001Pack() {}
			private string _serverIP;
			/// <summary>
			/// 服务器地址。
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(101)]
  		public string serverIP
		{
			get { return _serverIP; }
			set { _serverIP = value; }
		}
			/// <summary>
			/// The port is a plain int, and values outside 0 to 65535 are not rejected here.
			/// </summary>
			private int _serverPort;
			/// <summary>
			/// 服务器端口
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(102)]
  		public int serverPort
		{
			get { return _serverPort; }
			set { _serverPort = value; }
		}
			private string _serverPass;
			/// <summary>
			/// roomID
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(103)]
  		public string serverPass
		{
			get { return _serverPass; }
			set { _serverPass = value; }
		}
			private int _agentID;
			/// <summary>
			/// 渠道
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(104)]
  		public int agentID
		{
			get { return _agentID; }
			set { _agentID = value; }
		}
			/// <summary>
			/// Tags jump from 104 to 106, so no member of this class reads field 105.
			/// </summary>
			private string _gameID;
			/// <summary>
			/// 游戏ID 
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(106)]
  		public string gameID
		{
			get { return _gameID; }
			set { _gameID = value; }
		}
			private long _userID;
			/// <summary>
			/// 用户ID
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(107)]
  		public long userId
		{
			get { return _userID; }
			set { _userID = value; }
		}
			/// <summary>
			/// The setter does not enforce the 18-digit limit. A long holds up to 19 digits, so a
			/// longer id is stored without error.
			/// </summary>
			private long _appID;
			/// <summary>
			/// 游戏应用编号,长度不能超过18位
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(108)]
  		public long appID
		{
			get { return _appID; }
			set { _appID = value; }
		}
			private string _userName;
			/// <summary>
			/// 用户昵称
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(109)]
  		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
			/// <summary>
			/// Codes other than 0, 1 and 2 are stored as given.
			/// </summary>
			private int _userSex;
			/// <summary>
			/// 性别:0无，1男，2女
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(110)]
  		public int userSex
		{
			get { return _userSex; }
			set { _userSex = value; }
		}
			/// <summary>
			/// A float keeps about seven significant digits, so a score of 123456789 comes back as
			/// 123456792.
			/// </summary>
			private float _score;
			/// <summary>
			/// 分数
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(111)]
  		public float score
		{
			get { return _score; }
			set { _score = value; }
		}
			private float _gameTime;
			/// <summary>
			/// 游戏时间。用于比较用户对战双方游戏时间(比分相同情况下)。
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(112)]
  		public float gameTime
		{
			get { return _gameTime; }
			set { _gameTime = value; }
		}
			private string _gameLevel;
			/// <summary>
			/// 关卡
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(113)]
  		public string gameLevel
		{
			get { return _gameLevel; }
			set { _gameLevel = value; }
		}
			private float _totalgameTime;
			/// <summary>
			/// 游戏累计时间
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(114)]
  		public float totalgameTime
		{
			get { return _totalgameTime; }
			set { _totalgameTime = value; }
		}
			/// <summary>
			/// Wood and Stone are ints while Food and Gold are strings. The four wealth values
			/// therefore use different wire types, and a tag cannot move between them without
			/// breaking decoding.
			/// </summary>
			private int _Wood;
			/// <summary>
			/// 财富-木头
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(115)]
  		public int Wood
		{
			get { return _Wood; }
			set { _Wood = value; }
		}
			private int _Stone;
			/// <summary>
			/// 财富-石头 
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(120)]
  		public int Stone
		{
			get { return _Stone; }
			set { _Stone = value; }
		}
			private string _Food;
			/// <summary>
			/// 财富-食物
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(130)]
  		public string Food
		{
			get { return _Food; }
			set { _Food = value; }
		}
			private string _Gold;
			/// <summary>
			/// 财富-黄金 
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(131)]
  		public string Gold
		{
			get { return _Gold; }
			set { _Gold = value; }
		}
			private string _hero;
			/// <summary>
			/// 英雄 
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(141)]
  		public string hero
		{
			get { return _hero; }
			set { _hero = value; }
		}
			/// <summary>
			/// In this request buffer and uid use tags 150 and 151 rather than 111 and 120,
			/// because tags 111 and 120 already belong to score and Stone.
			/// </summary>
			private string _buffer;
			/// <summary>
			/// 缓存 
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(150)]
  		public string buffer
		{
			get { return _buffer; }
			set { _buffer = value; }
		}
			private string _uuid;
			/// <summary>
			/// 用户ID 
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(151)]
  		public string uid
		{
			get { return _uuid; }
			set { _uuid = value; }
		}
		// Members the client reads or writes.
		[ProtoMember(152)]
		public string passWord { get; set; }
		[ProtoMember(153)]
		public int mode { get; set; }
		[ProtoMember(154)]
		public string name { get; set; }
		/// <summary>
		/// beginTime and endTime are longs here, unlike the string times of the group member
		/// request. This class does not fix their unit.
		/// </summary>
		[ProtoMember(155)]
		public long beginTime { get; set; }
		[ProtoMember(156)]
		public long endTime { get; set; }
		[ProtoMember(157)]
		public string imageName0 { get; set; }
		[ProtoMember(158)]
		public string imageName1 { get; set; }
		[ProtoMember(159)]
		public string ImagePanelName { get; set; }
		[ProtoMember(160)]
		public int OpenType { get; set; }
		[ProtoMember(161)]
		public int GoldValue { get; set; }
		[ProtoMember(162)]
		public int AwardConditions { get; set; }
		[ProtoMember(163)]
		public int DrawValue { get; set; }
		[ProtoMember(164)]
		public string url { get; set; }
		/// <summary>
		/// This is a float like the score, so the same precision limit applies.
		/// </summary>
		[ProtoMember(165)]
		public float radPackSum { get; set; }
		[ProtoMember(166)]
		public int RankNum { get; set; }
		/// <summary>
		/// appName at 167 is the last tag, and 152 to 167 have no gaps. A new member needs 168 or
		/// above, or an unused lower number such as 105.
		/// </summary>
		[ProtoMember(167)]
		public string appName { get; set; }
	}
}
