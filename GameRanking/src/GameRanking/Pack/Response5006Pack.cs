/*
 * Defines a protobuf-net response holding one int under tag 101.
 */
using ProtoBuf;

namespace GameRanking.Pack
{
	[ProtoContract]
	public class Response5006Pack
	{

		[ProtoMember(101, IsRequired = false, Name="gameid", DataFormat = DataFormat.TwosComplement)]
		public int gameid { get; set;}
	}
}
