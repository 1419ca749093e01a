/*
 * Carries a player progress upload as a protobuf-net message. It holds int counters, two DateTime
 * values, a list of pay record strings, a string-to-string attribute map and a nested ClientData.
 * Tags run from 101 to 127 with gaps. Tags 111 and 120 are strings in every request in this set,
 * and 101 is a string in each except Request2005Pack. The constructor creates the list and the
 * map, so both are non-null after construction and after reading, while UserData is not created
 * and stays null when tag 125 is absent.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace GameRanking.Pack
{
	[ProtoContract]
	public class Request2001Pack
	{
		private string field101;

		private int field102;

		private int field103;

		private int field104;

		private int field105;

		private int field106;

		private int field110;

		private string field111;

		private int field115;

		private int field116;

		private int field117;

		/// <summary>
		/// DateTime members use protobuf-net's own DateTime encoding rather than a plain number, so
		/// a reader in another language must decode that layout.
		/// </summary>
		private DateTime field118;

		private string field120;

		private int field122;

		private List<string> field123;

		/// <summary>
		/// Sent as repeated key and value entries under tag 124, which land in the constructor's
		/// empty dictionary on read.
		/// </summary>
		private Dictionary<string, string> field124;

		/// <summary>
		/// The nested message is written length-prefixed under tag 125, with its own tags 151 to
		/// 173 inside.
		/// </summary>
		private ClientData field125;

		private DateTime field126;

		private string field127;

		/// <summary>
		/// Same tag and type as uid in Request2003Pack, Request2004Pack and Request2006Pack.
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

		[ProtoMember(103)]
		public int lavel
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
		public int expPercent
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
		public int expValue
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
		public int score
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

		[ProtoMember(110)]
		public int initDanMuCount
		{
			get
			{
				return this.field110;
			}
			set
			{
				this.field110 = value;
			}
		}

		[ProtoMember(111)]
		public string subfhscore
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

		[ProtoMember(115)]
		public int clientDataVer
		{
			get
			{
				return this.field115;
			}
			set
			{
				this.field115 = value;
			}
		}

		[ProtoMember(116)]
		public int consumeGolds
		{
			get
			{
				return this.field116;
			}
			set
			{
				this.field116 = value;
			}
		}

		[ProtoMember(117)]
		public int Field117
		{
			get
			{
				return this.field117;
			}
			set
			{
				this.field117 = value;
			}
		}

		[ProtoMember(118)]
		public DateTime clientDateTime
		{
			get
			{
				return this.field118;
			}
			set
			{
				this.field118 = value;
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

		[ProtoMember(122)]
		public int Field122
		{
			get
			{
				return this.field122;
			}
			set
			{
				this.field122 = value;
			}
		}

		[ProtoMember(123)]
		public List<string> payRecords
		{
			get
			{
				return this.field123;
			}
			set
			{
				this.field123 = value;
			}
		}

		[ProtoMember(124)]
		public Dictionary<string, string> RankUploadAttribute
		{
			get
			{
				return this.field124;
			}
			set
			{
				this.field124 = value;
			}
		}

		[ProtoMember(125)]
		public ClientData UserData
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

		[ProtoMember(126)]
		public DateTime lastModifyTime
		{
			get
			{
				return this.field126;
			}
			set
			{
				this.field126 = value;
			}
		}

		[ProtoMember(127)]
		public string Field127
		{
			get
			{
				return this.field127;
			}
			set
			{
				this.field127 = value;
			}
		}

		public Request2001Pack()
		{
			this.payRecords = new List<string>();
			this.RankUploadAttribute = new Dictionary<string, string>();
		}
	}
}
