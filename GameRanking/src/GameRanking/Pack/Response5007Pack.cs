/*
 * Defines a protobuf-net response with a single varint int field under tag 101.
 */
using ProtoBuf;

namespace GameRanking.Pack
{
	[ProtoContract]
	public class Response5007Pack
	{

		[ProtoMember(101, IsRequired = false, Name="varukuu", DataFormat = DataFormat.TwosComplement)]
		public int varukuu { get; set;}
	}
}
