/*
 * Describes a leaderboard search request as a protobuf-net contract. It uses the same tags 101 to
 * 120 as the score-pull request but different trailing members: passWord at 122 and state at 123.
 */
using ProtoBuf;
using Request;

namespace GameRanking.Pack
{
	/// <summary>
	/// 搜索游戏排行榜分数信息
	/// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
	public class Request4003Pack
	{
	    public Request4003Pack() {}
			private string _roomusername;
			/// <summary>
			/// 用户昵称
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(101)]
  		public string roomusername
		{
			get { return _roomusername; }
			set { _roomusername = value; }
		}
			/// <summary>
			/// An absent room id decodes as 0 and so falls in the below-1 case.
			/// </summary>
			private int _roomid;
			/// <summary>
			/// 房间ID，小于1为主房间 
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(102)]
  		public int roomid
		{
			get { return _roomid; }
			set { _roomid = value; }
		}
			private string _roomuserip;
			/// <summary>
			/// 用户客户端IP
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(103)]
  		public string roomuserip
		{
			get { return _roomuserip; }
			set { _roomuserip = value; }
		}
			/// <summary>
			/// Zero, the default when the field is missing, is stored as it is, and no bound is
			/// applied.
			/// </summary>
			private int _rankingpagesize;
			/// <summary>
			/// 每一页的记录数目 
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(104)]
  		public int rankingpagesize
		{
			get { return _rankingpagesize; }
			set { _rankingpagesize = value; }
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
		public int userId { get; set; }
		/// <summary>
		/// This passWord has the same name as in the score-pull request but uses tag 122 instead of
		/// 123, so the two layouts are not interchangeable.
		/// </summary>
		[ProtoMember(122)]
		public string passWord { get; set; }
		[ProtoMember(123)]
		public int state { get; set; }
	}
}
