/*
 * Defines a protobuf-net request with an int userId and the strings uid, nickName, headChar and
 * gender, plus strings under tags 111 and 120.
 */
using ProtoBuf;

namespace GameRanking.Pack
{
	[ProtoContract]
	public class Request2005Pack
	{
		private int field101;

		private string field102;

		private string field103;

		private string field104;

		private string field105;

		private string field111;

		private string field120;

		/// <summary>
		/// Tag 101 is an int here but a string in the other requests in this set, and uid moves to
		/// 102. Because the wire types of tag 101 differ, a payload built for one layout misreads
		/// in the other.
		/// </summary>
		[ProtoMember(101)]
		public int userId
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
		public string uid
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
		public string nickName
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
		public string gender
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
