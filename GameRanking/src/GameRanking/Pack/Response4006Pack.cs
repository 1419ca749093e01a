/*
 * Defines a small protobuf-net response with an int code, a fixed-size float and one more int
 * field, each read back by its tag number.
 */
using ProtoBuf;

namespace GameRanking.Pack
{
	[ProtoContract]
	public class Response4006Pack
	{

		[ProtoMember(101, IsRequired = false, Name="code", DataFormat = DataFormat.TwosComplement)]
		public int code { get; set;}

		[ProtoMember(102, IsRequired = false, Name="num", DataFormat = DataFormat.FixedSize)]
		public float num { get; set;}
		// Members the client reads or writes.
		[ProtoMember(103)]
		public int userActivity { get; set; }
	}
}
