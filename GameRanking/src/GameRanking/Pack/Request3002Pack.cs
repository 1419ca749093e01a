using ProtoBuf;
using Request;

namespace GameRanking.Pack
{
	/// <summary>
	///  获取修改游戏房间房名 
	/// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
	public class Request3002Pack
	{
	    /// <summary>
	    /// This request shares tags 101, 102, 111 and 120 with the other room requests, but
	    /// roomname here is the new name for an existing room.
	    /// </summary>
	    public Request3002Pack() {}
			private string _roomname;
			/// <summary>
			/// 房间名 
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(101)]
  		public string roomname
		{
			get { return _roomname; }
			set { _roomname = value; }
		}
			/// <summary>
			/// Because values below 1 mean the main room, the default of 0 targets the main room
			/// whenever roomid is never set.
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
	}
}
