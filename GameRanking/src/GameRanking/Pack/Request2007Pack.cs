/*
 * Describes a request for a group's member list as a protobuf-net contract. Each public property
 * is bound to a fixed ProtoMember tag, and those numbers, not the names, decide where a value sits
 * on the wire. The properties only store and return values, with no validation or conversion.
 */
using ProtoBuf;
using Request;

namespace GameRanking.Pack
{
	/// <summary>
	///  获取群成员列表信息请求
	/// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
	public class Request2007Pack
	{
	    /// <summary>
	    /// The serializer needs this parameterless constructor to create an instance before it
	    /// reads fields. Anything absent from the message stays 0 or null.
	    /// </summary>
	    public Request2007Pack() {}
			private int _accounttype;
			/// <summary>
			/// 额外的帐户类型：1QQ群 
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(101)]
  		public int accounttype
		{
			get { return _accounttype; }
			set { _accounttype = value; }
		}
			private string _gameid;
			/// <summary>
			/// 游戏ID
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(102)]
  		public string gameid
		{
			get { return _gameid; }
			set { _gameid = value; }
		}
			private string _extraid;
			/// <summary>
			/// 额外账户ID,QQ群ID：ExtraAccountType==1  
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(103)]
  		public string extraid
		{
			get { return _extraid; }
			set { _extraid = value; }
		}
			/// <summary>
			/// Any int is accepted. The codes in the comment below are not checked, and a missing
			/// field reads as 0.
			/// </summary>
			private int _type;
			/// <summary>
			/// 群排行榜pk赛用：1用户基础pk榜2用户等级pk榜3用户财富pk榜4用户英雄pk榜 
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(104)]
  		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
			private int _pagesize;
			/// <summary>
			/// 每一页的记录数目 
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(105)]
  		public int pagesize
		{
			get { return _pagesize; }
			set { _pagesize = value; }
		}
			/// <summary>
			/// Begin and end times are plain strings, so neither their format nor their order is
			/// checked here.
			/// </summary>
			private string _begintime;
			/// <summary>
			/// 拉取信息开始时间
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(106)]
  		public string begintime
		{
			get { return _begintime; }
			set { _begintime = value; }
		}
			private string _endtime;
			/// <summary>
			/// 拉取信息结束时间
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(107)]
  		public string endtime
		{
			get { return _endtime; }
			set { _endtime = value; }
		}
			private string _buffer;
			/// <summary>
			/// 缓存 
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(111)]
  		public string buffer
		{
			get { return _buffer; }
			set { _buffer = value; }
		}
			private string _uuid;
			/// <summary>
			/// 用户ID 
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(120)]
  		public string uid
		{
			get { return _uuid; }
			set { _uuid = value; }
		}
		// Members the client reads or writes.
		[ProtoMember(121)]
		public int query { get; set; }
		[ProtoMember(122)]
		public string tcode { get; set; }
		[ProtoMember(123)]
		public string plat { get; set; }
		[ProtoMember(124)]
		public int gameVersion { get; set; }
		[ProtoMember(125)]
		public string newRegion { get; set; }
		/// <summary>
		/// newPayRegion at 126 is the highest tag here. A new member needs a number not yet used in
		/// this class, such as 127.
		/// </summary>
		[ProtoMember(126)]
		public string newPayRegion { get; set; }
	}
}
