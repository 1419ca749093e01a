/*
 * Carries a request for a role made of an integer opType and two string values, with clan,
 * session, user, qqNum and command fields alongside, all serialized by protobuf-net under fixed
 * tag numbers.
 */
using ProtoBuf;
namespace GameRanking.Pack
{
	[ProtoContract]
	public class Request5015Pack
	{
        private  string _roleId;
		
		[ProtoMember(101,Name=@"roleId")]
		public  string roleId
		{
			get { return  _roleId; }
			set { _roleId = value; }
		}
        private  int _opType;
		
		[ProtoMember(102,Name=@"opType")]
		public  int opType
		{
			get { return  _opType; }
			set { _opType = value; }
		}
        private  string _value1;
		
		[ProtoMember(103,Name=@"value1")]
		public  string value1
		{
			get { return  _value1; }
			set { _value1 = value; }
		}
        private  string _value2;
		
		[ProtoMember(104,Name=@"value2")]
		public  string value2
		{
			get { return  _value2; }
			set { _value2 = value; }
		}
        private  string _clanId;
		
		[ProtoMember(120,Name=@"clanId")]
		public  string clanId
		{
			get { return  _clanId; }
			set { _clanId = value; }
		}
        private  string _sessionId;
		
		/// <summary>
		/// sessionId is declared after clanId but uses the lower tag 111; encoding follows tag
		/// numbers, not declaration order, so reordering members changes nothing on the wire.
		/// </summary>
		[ProtoMember(111,Name=@"sessionId")]
		public  string sessionId
		{
			get { return  _sessionId; }
			set { _sessionId = value; }
		}
		// Members the client reads or writes.
		[ProtoMember(121)]
		public int userId { get; set; }
		[ProtoMember(122)]
		public string uid { get; set; }
		[ProtoMember(123)]
		public string qqNum { get; set; }
		[ProtoMember(124)]
		public string CMD { get; set; }
		[ProtoMember(125)]
		public string subCMD { get; set; }
	}
}
