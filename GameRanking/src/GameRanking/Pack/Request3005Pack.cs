/*
 * Holds a room-extension request as a protobuf-net contract whose tags differ from the sibling
 * requests: the client IP sits at 111, the buffer at 120 and uid at 122.
 */
using ProtoBuf;
using Request;

namespace GameRanking.Pack
{
	/// <summary>
	///  获取延期游戏房间操作
	/// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
	public class Request3005Pack
	{
	    public Request3005Pack() {}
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
			/// Tag 111 carries the IP here, so decoding this message with a type that puts the
			/// buffer at 111 would place the IP in buffer.
			/// </summary>
			private string _roomuserip;
			/// <summary>
			/// 用户客户端IP
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(111)]
  		public string roomuserip
		{
			get { return _roomuserip; }
			set { _roomuserip = value; }
		}
			private string _buffer;
			/// <summary>
			/// 缓存 
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(120)]
  		public string buffer
		{
			get { return _buffer; }
			set { _buffer = value; }
		}
		// Members the client reads or writes.
		[ProtoMember(121)]
		public int userId { get; set; }
		[ProtoMember(122)]
		public string uid { get; set; }
	}
}
