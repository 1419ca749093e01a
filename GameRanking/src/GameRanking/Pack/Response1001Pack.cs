/*
 * Returns ranking results: a rank type, a count, a session and a list of RankData entries, each
 * written as its own nested message under tag 104.
 */
using System.Collections.Generic;
using ProtoBuf;
namespace GameRanking.Pack
{
	[ProtoContract]
	public class Response1001Pack
	{
        private  int _rankType;
		
		[ProtoMember(101,Name=@"rankType")]
		public  int rankType
		{
			get { return  _rankType; }
			set { _rankType = value; }
		}
        /// <summary>
        /// count is a separate field, and nothing here keeps it equal to rankDatas.Count, so the
        /// sender must set both.
        /// </summary>
        private  int _count;
		
		[ProtoMember(102,Name=@"count")]
		public  int count
		{
			get { return  _count; }
			set { _count = value; }
		}
        private  string _sessionId;
		
		[ProtoMember(103,Name=@"sessionId")]
		public  string sessionId
		{
			get { return  _sessionId; }
			set { _sessionId = value; }
		}
        private List<RankData> _rankDatas = new List<RankData>();
		
		[ProtoMember(104,Name=@"rankDatas", DataFormat = DataFormat.Default)]
		public  List<RankData> rankDatas
		{
			get { return  _rankDatas; }
            set { _rankDatas = value; }
		}
	}
}
