/*
 * Holds a request with a nickname, room id, two gold amounts and the client IP as a protobuf-net
 * contract. The IP sits at 111, the buffer at 120, and uid is an auto-property at 122.
 */
using ProtoBuf;
using Request;

namespace GameRanking.Pack
{
	/// <summary>
	/// 设置请求收藏
	/// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
	public class Request4004Pack
	{
	    public Request4004Pack() {}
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
			/// An absent room id reads as 0, which is the below-1 case.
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
			/// Gold amounts are floats, so fractions are kept but only to about seven significant
			/// digits. spendGolds at 123 has the same limit.
			/// </summary>
			private float _outgoldnum;
			/// <summary>
			/// 提金数量 
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(103)]
  		public float outgoldnum
		{
			get { return _outgoldnum; }
			set { _outgoldnum = value; }
		}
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
		[ProtoMember(123)]
		public float spendGolds { get; set; }
	}
}
