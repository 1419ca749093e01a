/*
 * Holds a create-room request as a protobuf-net contract. Name, user limit and permission sit at
 * tags 101 to 103, and buffer and user id at 111 and 120.
 */
using ProtoBuf;
using Request;

namespace GameRanking.Pack
{
	/// <summary>
	///  获取创建游戏房间
	/// </summary>
  [global::ProtoBuf.ProtoContractAttribute()]
	public class Request3001Pack
	{
	    public Request3001Pack() {}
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
			/// Any int is stored, including a limit of 0 or a negative one; nothing here bounds it.
			/// </summary>
			private int _roommaxusers;
			/// <summary>
			/// 最大用户量
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(102)]
  		public int roommaxusers
		{
			get { return _roommaxusers; }
			set { _roommaxusers = value; }
		}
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
			/// <summary>
			/// Unlike most sibling requests, the property at tag 120 is named uuid rather than uid.
			/// </summary>
			private string _uuid;
			/// <summary>
			/// 用户ID 
			/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(120)]
  		public string uuid
		{
			get { return _uuid; }
			set { _uuid = value; }
		}
	}
}
