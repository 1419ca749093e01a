/*
 * Declares a protobuf-net message contract made of scalar fields, an int-to-int map kept in key
 * order, and a repeated list of RewardUserData records nested as sub-messages. The tag numbers in
 * each ProtoMember, not the property names, identify fields on the wire, so renumbering a field
 * breaks compatibility with any peer that expects the old number. Gaps between tags are harmless,
 * because readers skip field numbers they do not know.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace GameRanking.Pack
{
	[ProtoContract]
	public class Response4004Pack
	{
		/// <summary>
		/// With default settings protobuf-net runs this constructor before filling the object, so
		/// both collections start non-null even when the incoming message has no entries for them,
		/// and entries read from the stream are added to these instances.
		/// </summary>
		public Response4004Pack()
		{
			dicStar = new SortedDictionary<int, int>();
			list = new List<RewardUserData>();
		}

		/// <summary>
		/// With IsRequired false, a zero, false or null value is left out of the output, so the
		/// reader gets the type's default either way.
		/// </summary>
		[ProtoMember(101, IsRequired = false, Name="activityId", DataFormat = DataFormat.TwosComplement)]
		public int activityId { get; set;}

		[ProtoMember(111, IsRequired = false, Name="name", DataFormat = DataFormat.Default)]
		public string name { get; set;}

		[ProtoMember(115, IsRequired = false, Name="imageName0", DataFormat = DataFormat.Default)]
		public string imageName0 { get; set;}

		[ProtoMember(116, IsRequired = false, Name="beginTime", DataFormat = DataFormat.TwosComplement)]
		public long beginTime { get; set;}

		[ProtoMember(117, IsRequired = false, Name="endTime", DataFormat = DataFormat.TwosComplement)]
		public long endTime { get; set;}

		[ProtoMember(118, IsRequired = false, Name="GoldValue", DataFormat = DataFormat.Default)]
		public float GoldValue { get; set;}

		[ProtoMember(119, IsRequired = false, Name="Spend", DataFormat = DataFormat.Default)]
		public float Spend { get; set;}

		[ProtoMember(120, IsRequired = false, Name="OpenType", DataFormat = DataFormat.TwosComplement)]
		public int OpenType { get; set;}

		[ProtoMember(121, IsRequired = false, Name="DrawValue", DataFormat = DataFormat.Default)]
		public float DrawValue { get; set;}

		[ProtoMember(122, IsRequired = false, Name="prp", DataFormat = DataFormat.Default)]
		public float prp { get; set;}

		[ProtoMember(123, IsRequired = false, Name="firstDraw", DataFormat = DataFormat.Default)]
		public bool firstDraw { get; set;}

		[ProtoMember(124, IsRequired = false, Name="imageName1", DataFormat = DataFormat.Default)]
		public string imageName1 { get; set;}

		[ProtoMember(125, IsRequired = false, Name="ImagePanelName", DataFormat = DataFormat.Default)]
		public string ImagePanelName { get; set;}

		[ProtoMember(126, IsRequired = false, Name="appGold", DataFormat = DataFormat.TwosComplement)]
		public int appGold { get; set;}

		[ProtoMember(127, IsRequired = false, Name="activityInterval", DataFormat = DataFormat.FixedSize)]
		public float activityInterval { get; set;}

		/// <summary>
		/// A SortedDictionary enumerates in ascending key order, so map entries are written sorted
		/// by key.
		/// </summary>
		[ProtoMember(130, IsRequired = false, Name="dicStar", DataFormat = DataFormat.Default)]
		public SortedDictionary<int, int> dicStar { get; set; }

		[ProtoMember(131, IsRequired = false, Name="list", DataFormat = DataFormat.Default)]
		public List<RewardUserData> list { get; set; }

		[ProtoMember(133, IsRequired = false, Name="userDataInterval", DataFormat = DataFormat.Default)]
		public float userDataInterval { get; set;}

		[ProtoMember(136, IsRequired = false, Name="roomId", DataFormat = DataFormat.Default)]
		public string roomId { get; set;}
	}
}
