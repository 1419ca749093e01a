/*
 * Defines a small protobuf-net request with two strings and two ints under tags 101, 102, 103, 111
 * and 120. Each property passes straight through to its field. With no constructor, the strings
 * stay null when their tags are absent from the data.
 */
using ProtoBuf;

namespace GameRanking.Pack
{
	[ProtoContract]
	public class Request2002Pack
	{
		private string field101;

		private int field102;

		private int field103;

		private string field111;

		private string field120;

		[ProtoMember(101)]
		public string Field101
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
		public int Field102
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

		[ProtoMember(103)]
		public int Field103
		{
			get
			{
				return this.field103;
			}
			set
			{
				this.field103 = value;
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
