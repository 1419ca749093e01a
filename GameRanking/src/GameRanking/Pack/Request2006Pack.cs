/*
 * Defines a protobuf-net request with a string uid, an int userId, an int queryType and strings
 * under tags 111 and 120.
 */
using ProtoBuf;

namespace GameRanking.Pack
{
	[ProtoContract]
	public class Request2006Pack
	{
		private string field101;

		private int field102;

		private int field103;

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

		/// <summary>
		/// queryType is a plain int with no range check here; a zero is not written by default and
		/// reads back as zero, the same as a missing tag.
		/// </summary>
		[ProtoMember(103)]
		public int queryType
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
