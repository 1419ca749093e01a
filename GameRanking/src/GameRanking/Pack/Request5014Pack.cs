/*
 * Carries a list request keyed by role, with integer list type and friends style values and with
 * clan, session, user, mode and command fields, encoded by protobuf-net under tags 101 to 126.
 */
using ProtoBuf;
namespace GameRanking.Pack
{
	[ProtoContract]
	public class Request5014Pack
	{
        private  string _roleId;
		
		[ProtoMember(101,Name=@"roleId")]
		public  string roleId
		{
			get { return  _roleId; }
			set { _roleId = value; }
		}
        private  int _listType;
		
		/// <summary>
		/// listType and friendsStyle are plain ints that are not checked here; any value, including
		/// a negative one, is carried through unchanged for the receiver to interpret.
		/// </summary>
		[ProtoMember(102,Name=@"listType")]
		public  int listType
		{
			get { return  _listType; }
			set { _listType = value; }
		}
        private  int _friendsStyle;
		
		[ProtoMember(103,Name=@"friendsStyle")]
		public  int friendsStyle
		{
			get { return  _friendsStyle; }
			set { _friendsStyle = value; }
		}
        private  string _clanId;
		
		[ProtoMember(120,Name=@"clanId")]
		public  string clanId
		{
			get { return  _clanId; }
			set { _clanId = value; }
		}
        private  string _sessionId;
		
		[ProtoMember(121,Name=@"sessionId")]
		public  string sessionId
		{
			get { return  _sessionId; }
			set { _sessionId = value; }
		}
		// Members the client reads or writes.
		[ProtoMember(122)]
		public int userId { get; set; }
		[ProtoMember(123)]
		public string uid { get; set; }
		[ProtoMember(124)]
		public int mode { get; set; }
		[ProtoMember(125)]
		public string CMD { get; set; }
		[ProtoMember(126)]
		public string subCMD { get; set; }
	}
}
