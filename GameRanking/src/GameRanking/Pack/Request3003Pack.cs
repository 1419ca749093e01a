/*
 * Carries a request to change a room's password and permission as a protobuf-net contract. The
 * password is sent as a plain string at tag 101, and userId and msgNo follow at 121 and 122.
 */
using ProtoBuf;
using Request;

namespace GameRanking.Pack
{
	/// <summary>
	///  获取修改游戏房间权限密码请求 
	/// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
	public class Request3003Pack
	{
	    public Request3003Pack() {}
			private string _roompassword;
			/// <summary>
			/// 房间密码
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(101)]
  		public string roompassword
		{
			get { return _roompassword; }
			set { _roompassword = value; }
		}
			/// <summary>
			/// The setter accepts any int. A missing field decodes as 0, so a message without a
			/// room id falls in the below-1 case.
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
			/// The permission value is passed through unchecked.
			/// </summary>
			private int _roompower;
			/// <summary>
			/// 权限
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(103)]
  		public int roompower
		{
			get { return _roompower; }
			set { _roompower = value; }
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
	}
}
