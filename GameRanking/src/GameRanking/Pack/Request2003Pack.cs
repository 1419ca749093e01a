/*
 * Defines a protobuf-net request holding a string uid, an int userId, and two strings under tags
 * 111 and 120. Strings left null are not written and read back as null, and a zero userId reads
 * the same as a missing one.
 */
using ProtoBuf;

namespace GameRanking.Pack
{
	[ProtoContract]
	public class Request2003Pack
	{
		private string field101;

		private int field102;

		private string field111;

		private string field120;

		[ProtoMember(101)]
		public string uid
		{
			get
			{
				return this.field101;
			}
			set
			{
				this.field101 = value;
			}
		}

		[ProtoMember(102)]
		public int userId
		{
			get
			{
				return this.field102;
			}
			set
			{
				this.field102 = value;
			}
		}

		[ProtoMember(111)]
		public string Field111
		{
			get
			{
				return this.field111;
			}
			set
			{
				this.field111 = value;
			}
		}

		[ProtoMember(120)]
		public string Field120
		{
			get
			{
				return this.field120;
			}
			set
			{
				this.field120 = value;
			}
		}
	}
}
