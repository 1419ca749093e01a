/*
 * Carries a player's profile and settings as one protobuf-net message: role name, avatar, level,
 * star and battle score, clan and VIP levels, fashion items, plus user, time, generic parameter
 * and command fields. Tags run from 101 to 136, and declaration order does not matter; only the
 * numbers must stay unique and unchanged. DateTime members use protobuf-net's own DateTime
 * encoding, while beginTime is a plain string whose format is left to the code that fills it.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace GameRanking.Pack
{
	[ProtoContract]
	public class Request5013Pack
	{
        private  string _roleName;
		
		[ProtoMember(101,Name=@"roleName")]
		public  string roleName
		{
			get { return  _roleName; }
			set { _roleName = value; }
		}
        private  int _headpic;
		
		[ProtoMember(102,Name=@"headpic")]
		public  int headpic
		{
			get { return  _headpic; }
			set { _headpic = value; }
		}
        private  int _level;
		
		[ProtoMember(103,Name=@"level")]
		public  int level
		{
			get { return  _level; }
			set { _level = value; }
		}
        private  string _video;
		
		[ProtoMember(104,Name=@"video")]
		public  string video
		{
			get { return  _video; }
			set { _video = value; }
		}
        private  DateTime _createTime;
		
		/// <summary>
		/// createTime and endTime both go through protobuf-net's DateTime handling, so peers must
		/// decode them with the same library conventions and not as a raw integer.
		/// </summary>
		[ProtoMember(105,Name=@"createTime")]
		public  DateTime createTime
		{
			get { return  _createTime; }
			set { _createTime = value; }
		}
        private  int _star;
		
		[ProtoMember(106,Name=@"star")]
		public  int star
		{
			get { return  _star; }
			set { _star = value; }
		}
        private  int _battleScore;
		
		[ProtoMember(107,Name=@"battleScore")]
		public  int battleScore
		{
			get { return  _battleScore; }
			set { _battleScore = value; }
		}
        private  string _sessionId;
		
		[ProtoMember(108,Name=@"sessionId")]
		public  string sessionId
		{
			get { return  _sessionId; }
			set { _sessionId = value; }
		}
        private  string _roleId;
		
		[ProtoMember(109,Name=@"roleId")]
		public  string roleId
		{
			get { return  _roleId; }
			set { _roleId = value; }
		}
        private  List<string> _fashionList;
		
		/// <summary>
		/// fashionList has no initializer, and protobuf writes nothing for an empty list, so a
		/// sender's empty list arrives here as null; readers must check for null before iterating.
		/// </summary>
		[ProtoMember(110,Name=@"fashionList")]
		public  List<string> fashionList
		{
			get { return  _fashionList; }
            set { _fashionList = value; }
		}
        private  string _clanId;
		
		[ProtoMember(111,Name=@"clanId")]
		public  string clanId
		{
			get { return  _clanId; }
			set { _clanId = value; }
		}
        private  int _clanLevel;
		
		[ProtoMember(112,Name=@"clanLevel")]
		public  int clanLevel
		{
			get { return  _clanLevel; }
			set { _clanLevel = value; }
		}
        private  int _vipLevel;
		
		[ProtoMember(113,Name=@"vipLevel")]
		public  int vipLevel
		{
			get { return  _vipLevel; }
			set { _vipLevel = value; }
		}
        private  string _scenograph;
		
		[ProtoMember(120,Name=@"scenograph")]
		public  string scenograph
		{
			get { return  _scenograph; }
			set { _scenograph = value; }
		}
        private  string _barCode;
		
		/// <summary>
		/// Tag 121 belongs to barCode here, while in Request5011Pack it holds userId and in
		/// Request5014Pack sessionId; tags are scoped to each class, so this overlap is fine.
		/// </summary>
		[ProtoMember(121,Name=@"barCode")]
		public  string barCode
		{
			get { return  _barCode; }
			set { _barCode = value; }
		}
		// Members the client reads or writes.
		[ProtoMember(122)]
		public int userId { get; set; }
		[ProtoMember(123)]
		public string uid { get; set; }
		[ProtoMember(124)]
		public string passWord { get; set; }
		[ProtoMember(125)]
		public int mode { get; set; }
		[ProtoMember(126)]
		public string beginTime { get; set; }
		[ProtoMember(127)]
		public DateTime endTime { get; set; }
		[ProtoMember(128)]
		public int intParam { get; set; }
		[ProtoMember(129)]
		public int intParam2 { get; set; }
		[ProtoMember(130)]
		public string strParam3 { get; set; }
		[ProtoMember(131)]
		public int awardCount { get; set; }
		[ProtoMember(132)]
		public string strParam4 { get; set; }
		/// <summary>
		/// lastRewardUserList starts as an empty list from its initializer, and protobuf-net
		/// appends received items to it, so after a read it is never null unless a setter assigned
		/// null.
		/// </summary>
		[ProtoMember(133)]
		public List<string> lastRewardUserList { get; set; } = new List<string>();
		[ProtoMember(134)]
		public int isRank { get; set; }
		[ProtoMember(135)]
		public string CMD { get; set; }
		[ProtoMember(136)]
		public string subCMD { get; set; }
	}
}
