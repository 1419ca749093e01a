using System.Collections.Generic;
using ProtoBuf;

namespace GameRanking.Pack
{
	/// <summary>
	/// Field numbers are the wire contract with the server; renumbering a member or changing its
	/// DataFormat breaks decoding of messages already in use, so add new fields under new numbers.
	/// </summary>
	[ProtoContract]
	public class Response4004Pack
	{
		/// <summary>
		/// Both collections start empty so a message without those fields still gives non-null
		/// collections; protobuf-net adds decoded entries to the existing instance.
		/// </summary>
		public Response4004Pack()
		{
			urs = new SortedDictionary<int, int>();
			prns = new List<RewardUserData>();
		}

		[ProtoMember(101, IsRequired = false, Name="id", DataFormat = DataFormat.TwosComplement)]
		public int id { get; set;}

		[ProtoMember(111, IsRequired = false, Name="cn", DataFormat = DataFormat.Default)]
		public string cn { get; set;}

		[ProtoMember(115, IsRequired = false, Name="sn", DataFormat = DataFormat.Default)]
		public string sn { get; set;}

		[ProtoMember(116, IsRequired = false, Name="gun", DataFormat = DataFormat.TwosComplement)]
		public long gun { get; set;}

		[ProtoMember(117, IsRequired = false, Name="guu", DataFormat = DataFormat.TwosComplement)]
		public long guu { get; set;}

		[ProtoMember(118, IsRequired = false, Name="shb", DataFormat = DataFormat.Default)]
		public float shb { get; set;}

		[ProtoMember(119, IsRequired = false, Name="shp", DataFormat = DataFormat.Default)]
		public float shp { get; set;}

		[ProtoMember(120, IsRequired = false, Name="prn", DataFormat = DataFormat.TwosComplement)]
		public int prn { get; set;}

		[ProtoMember(121, IsRequired = false, Name="prb", DataFormat = DataFormat.Default)]
		public float prb { get; set;}

		[ProtoMember(122, IsRequired = false, Name="prp", DataFormat = DataFormat.Default)]
		public float prp { get; set;}

		[ProtoMember(123, IsRequired = false, Name="hg", DataFormat = DataFormat.Default)]
		public bool hg { get; set;}

		[ProtoMember(124, IsRequired = false, Name="hc", DataFormat = DataFormat.Default)]
		public string hc { get; set;}

		[ProtoMember(125, IsRequired = false, Name="hn", DataFormat = DataFormat.Default)]
		public string hn { get; set;}

		[ProtoMember(126, IsRequired = false, Name="si", DataFormat = DataFormat.TwosComplement)]
		public int si { get; set;}

		/// <summary>
		/// FixedSize encodes this float as four raw bytes, unlike the Default-format floats above;
		/// the server must use the same wire type for field 127.
		/// </summary>
		[ProtoMember(127, IsRequired = false, Name="sau", DataFormat = DataFormat.FixedSize)]
		public float sau { get; set;}

		/// <summary>
		/// Keys come back ordered by the SortedDictionary, whatever order the server wrote them in.
		/// </summary>
		[ProtoMember(130, IsRequired = false, Name="urs", DataFormat = DataFormat.Default)]
		public SortedDictionary<int, int> urs { get; set; }

		[ProtoMember(131, IsRequired = false, Name="prns", DataFormat = DataFormat.Default)]
		public List<RewardUserData> prns { get; set; }

		[ProtoMember(133, IsRequired = false, Name="t", DataFormat = DataFormat.Default)]
		public float t { get; set;}

		[ProtoMember(136, IsRequired = false, Name="roomId", DataFormat = DataFormat.Default)]
		public string roomId { get; set;}
	}
}
