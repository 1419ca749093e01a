/*
 * Carries one ranking entry, a name string and an integer score under protobuf tags 101 and 102,
 * and is sent nested inside Response1001Pack's rankDatas list.
 */
using ProtoBuf;
namespace GameRanking.Pack
{
	[ProtoContract]
	public class RankData
	{
        private  string _nameProperty;
		
		[ProtoMember(101,Name=@"nameProperty")]
		public  string nameProperty
		{
			get { return  _nameProperty; }
			set { _nameProperty = value; }
		}
        private  int _forageProperty;
		
		[ProtoMember(102,Name=@"forageProperty")]
		public  int forageProperty
		{
			get { return  _forageProperty; }
			set { _forageProperty = value; }
		}
	}
}
