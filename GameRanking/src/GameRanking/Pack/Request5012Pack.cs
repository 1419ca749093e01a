/*
 * Describes a ranking request with a rank type, an entry count and a position string, alongside
 * session, role, clan, user and command fields, all serialized by protobuf-net under fixed tag
 * numbers.
 */
using ProtoBuf;
namespace GameRanking.Pack
{
	[ProtoContract]
	public class Request5012Pack
	{
        private  string _sessionId;
		
		[ProtoMember(101,Name=@"sessionId")]
		public  string sessionId
		{
			get { return  _sessionId; }
			set { _sessionId = value; }
		}
        private  int _rankType;
		
		[ProtoMember(102,Name=@"rankType")]
		public  int rankType
		{
			get { return  _rankType; }
			set { _rankType = value; }
		}
        private  int _count;
		
		/// <summary>
		/// count has no bound check here, and 0 is the default, which is left out of the encoded
		/// message, so the receiver cannot tell an explicit 0 from an absent count.
		/// </summary>
		[ProtoMember(103,Name=@"count")]
		public  int count
		{
			get { return  _count; }
			set { _count = value; }
		}
        private  string _position;
		
		[ProtoMember(104,Name=@"position")]
		public  string position
		{
			get { return  _position; }
			set { _position = value; }
		}
        private  string _roleId;
		
		[ProtoMember(111,Name=@"roleId")]
		public  string roleId
		{
			get { return  _roleId; }
			set { _roleId = value; }
		}
        private  string _clanId;
		
		[ProtoMember(120,Name=@"clanId")]
		public  string clanId
		{
			get { return  _clanId; }
			set { _clanId = value; }
		}
		// Members the client reads or writes.
		[ProtoMember(121)]
		public int userId { get; set; }
		[ProtoMember(122)]
		public string uid { get; set; }
		[ProtoMember(123)]
		public string CMD { get; set; }
		[ProtoMember(124)]
		public string subCMD { get; set; }
	}
}
