/*
 * Carries a room user-count change as a protobuf-net contract. Nickname, room id, open flag and
 * client IP sit at tags 101 to 104, buffer and uid at 111 and 120, then userId, msgNo and message
 * from 121.
 */
using ProtoBuf;
using Request;

namespace GameRanking.Pack
{
	/// <summary>
	///  获取修改游戏房间人数请求
	/// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
	public class Request3004Pack
	{
	    public Request3004Pack() {}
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
			/// An absent field decodes as 0, so a message without a room id lands in the below-1
			/// case.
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
			/// <summary>
			/// Although it is described as true or false, the flag is an int. Senders must agree on
			/// numeric values, because the class maps nothing to a bool.
			/// </summary>
			private int _roomopenflag;
			/// <summary>
			/// true开启，false关闭
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(103)]
  		public int roomopenflag
		{
			get { return _roomopenflag; }
			set { _roomopenflag = value; }
		}
			private string _roomuserip;
			/// <summary>
			/// 用户客户端IP
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(104)]
  		public string roomuserip
		{
			get { return _roomuserip; }
			set { _roomuserip = value; }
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
		[ProtoMember(122)]
		public int msgNo { get; set; }
		[ProtoMember(123)]
		public string message { get; set; }
	}
}
