/*
 * Holds a block of player and submarine values as a protobuf-net message made of 23 private
 * fields. Each field is exposed through a property whose ProtoMember number is its tag on the
 * wire. Serializers read and write through the properties, so the tags 151 to 173, not the
 * property names, decide which bytes map to which value. Request2001Pack carries one instance
 * under tag 125. The constructor prepares the only collection member before any values are read.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace GameRanking.Pack
{
	/// <summary>
	/// Tag numbers are scoped to this message, so they do not clash with the outer request's
	/// numbers; changing or reusing a tag makes data written under the old number land in the wrong
	/// member or be skipped.
	/// </summary>
	[ProtoContract]
	public class ClientData
	{
		private int field151;

		private int field152;

		private int field153;

		private int field154;

		private int field155;

		private int field156;

		private short field157;

		private int field158;

		private int field159;

		/// <summary>
		/// Floats travel as fixed four-byte values and keep only single precision, so 0.1 goes out
		/// as the nearest single rather than exactly 0.1.
		/// </summary>
		private float field160;

		private short field161;

		private List<string> field162;

		private int field163;

		private int field164;

		private string field165;

		private int field166;

		private int field167;

		private int field168;

		private float field169;

		private int field170;

		private int field171;

		private float field172;

		private int field173;

		/// <summary>
		/// By protobuf-net's default a zero int is not written, and a missing tag reads back as
		/// zero, so the reader cannot tell zero from absent.
		/// </summary>
		[ProtoMember(151)]
		public int type
		{
			get
			{
				return this.field151;
			}
			set
			{
				this.field151 = value;
			}
		}

		[ProtoMember(152)]
		public int curSubmarine
		{
			get
			{
				return this.field152;
			}
			set
			{
				this.field152 = value;
			}
		}

		[ProtoMember(153)]
		public int submarineDestroyCount
		{
			get
			{
				return this.field153;
			}
			set
			{
				this.field153 = value;
			}
		}

		[ProtoMember(154)]
		public int golds
		{
			get
			{
				return this.field154;
			}
			set
			{
				this.field154 = value;
			}
		}

		[ProtoMember(155)]
		public int vipLevel
		{
			get
			{
				return this.field155;
			}
			set
			{
				this.field155 = value;
			}
		}

		[ProtoMember(156)]
		public int curWeapon
		{
			get
			{
				return this.field156;
			}
			set
			{
				this.field156 = value;
			}
		}

		[ProtoMember(157)]
		public short submarineType
		{
			get
			{
				return this.field157;
			}
			set
			{
				this.field157 = value;
			}
		}

		[ProtoMember(158)]
		public int submarineScore
		{
			get
			{
				return this.field158;
			}
			set
			{
				this.field158 = value;
			}
		}

		[ProtoMember(159)]
		public int submarineLevel
		{
			get
			{
				return this.field159;
			}
			set
			{
				this.field159 = value;
			}
		}

		[ProtoMember(160)]
		public float submarineValue
		{
			get
			{
				return this.field160;
			}
			set
			{
				this.field160 = value;
			}
		}

		[ProtoMember(161)]
		public short starNum
		{
			get
			{
				return this.field161;
			}
			set
			{
				this.field161 = value;
			}
		}

		/// <summary>
		/// A null list writes no entries, so after a round trip the receiver sees the constructor's
		/// empty list rather than null.
		/// </summary>
		[ProtoMember(162)]
		public List<string> weaponInf
		{
			get
			{
				return this.field162;
			}
			set
			{
				this.field162 = value;
			}
		}

		[ProtoMember(163)]
		public int clearingTimes
		{
			get
			{
				return this.field163;
			}
			set
			{
				this.field163 = value;
			}
		}

		[ProtoMember(164)]
		public int speedCount
		{
			get
			{
				return this.field164;
			}
			set
			{
				this.field164 = value;
			}
		}

		[ProtoMember(165)]
		public string Field165
		{
			get
			{
				return this.field165;
			}
			set
			{
				this.field165 = value;
			}
		}

		[ProtoMember(166)]
		public int continueShotCount
		{
			get
			{
				return this.field166;
			}
			set
			{
				this.field166 = value;
			}
		}

		[ProtoMember(167)]
		public int spRateBonusLevel
		{
			get
			{
				return this.field167;
			}
			set
			{
				this.field167 = value;
			}
		}

		[ProtoMember(168)]
		public int subRateBonusLevel
		{
			get
			{
				return this.field168;
			}
			set
			{
				this.field168 = value;
			}
		}

		[ProtoMember(169)]
		public float onlineMinutes
		{
			get
			{
				return this.field169;
			}
			set
			{
				this.field169 = value;
			}
		}

		[ProtoMember(170)]
		public int deviceType
		{
			get
			{
				return this.field170;
			}
			set
			{
				this.field170 = value;
			}
		}

		[ProtoMember(171)]
		public int Field171
		{
			get
			{
				return this.field171;
			}
			set
			{
				this.field171 = value;
			}
		}

		[ProtoMember(172)]
		public float playMinutes
		{
			get
			{
				return this.field172;
			}
			set
			{
				this.field172 = value;
			}
		}

		[ProtoMember(173)]
		public int Field173
		{
			get
			{
				return this.field173;
			}
			set
			{
				this.field173 = value;
			}
		}

		/// <summary>
		/// Makes weaponInf non-null both for new instances and for instances built during
		/// deserialization.
		/// </summary>
		public ClientData()
		{
			// Runs before any members are read, so entries for tag 162 are added to this list
			// during deserialization.
			this.weaponInf = new List<string>();
		}
	}
}
