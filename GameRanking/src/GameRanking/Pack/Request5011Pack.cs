/*
 * Holds a ranking request as a protobuf-net contract made of session, rank type, role and clan
 * identifiers, plus user and command fields. Only the tag numbers reach the wire, so renaming a
 * property is harmless but renumbering one breaks every peer.
 */
using ProtoBuf;
namespace GameRanking.Pack
{
	[ProtoContract]
	public class Request5011Pack
	{
        private  string _sessionId;
		
		[ProtoMember(101,Name=@"sessionId")]
		public  string sessionId
		{
			get { return  _sessionId; }
			set { _sessionId = value; }
		}
        private  int _rankType;
		
		/// <summary>
		/// rankType is a plain varint int: a value of 0 is not written at all, and a negative value
		/// takes ten bytes.
		/// </summary>
		[ProtoMember(102,Name=@"rankType")]
		public  int rankType
		{
			get { return  _rankType; }
			set { _rankType = value; }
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
