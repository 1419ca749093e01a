/*
 * Defines a protobuf-net request made only of strings, under tags 101 to 109 plus 111, 120 and
 * 125. Each property passes straight through to its field, and none is given a default, so every
 * member is null until it is set or read. Tag 125 is a plain string here, while Request2001Pack
 * uses 125 for a nested ClientData, so the same number means different content in the two
 * messages.
 */
using ProtoBuf;

namespace GameRanking.Pack
{
	[ProtoContract]
	public class Request2004Pack
	{
		private string field101;

		private string field102;

		private string field103;

		private string field104;

		private string field105;

		private string field106;

		private string field107;

		private string field108;

		private string field109;

		private string field111;

		private string field120;

		private string field125;

		/// <summary>
		/// uid sits at tag 101 here as in Request2003Pack, but Request2005Pack puts an int there,
		/// so payloads of the two are not interchangeable.
		/// </summary>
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
		public string nickname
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
		public string region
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

		[ProtoMember(104)]
		public string headChar
		{
			get
			{
				return this.field104;
			}
			set
			{
				this.field104 = value;
			}
		}

		[ProtoMember(105)]
		public string tCode
		{
			get
			{
				return this.field105;
			}
			set
			{
				this.field105 = value;
			}
		}

		[ProtoMember(106)]
		public string plat
		{
			get
			{
				return this.field106;
			}
			set
			{
				this.field106 = value;
			}
		}

		[ProtoMember(107)]
		public string regionPayInfoStr
		{
			get
			{
				return this.field107;
			}
			set
			{
				this.field107 = value;
			}
		}

		[ProtoMember(108)]
		public string Field108
		{
			get
			{
				return this.field108;
			}
			set
			{
				this.field108 = value;
			}
		}

		[ProtoMember(109)]
		public string Field109
		{
			get
			{
				return this.field109;
			}
			set
			{
				this.field109 = value;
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

		[ProtoMember(125)]
		public string Field125
		{
			get
			{
				return this.field125;
			}
			set
			{
				this.field125 = value;
			}
		}
	}
}
