/*
 * Protobuf message with an int id in field 101, a gameplay string in field 106 and an int
 * appRedGold in field 107. Numbers 102 to 105 are skipped; tags only need to be unique.
 */
namespace GameRanking.Pack {
	using ProtoBuf;

	[ProtoContract]
	public class Response5013Pack {
		private int id;

		private string gameplay;

		public Response5013Pack() {
		}

		[ProtoMember(101)]
		public int Id {
			get {
				return this.id;
			}
			set {
				this.id = value;
			}
		}

		[ProtoMember(106)]
		public string Gameplay {
			get {
				return this.gameplay;
			}
			set {
				this.gameplay = value;
			}
		}
		// Members the client reads or writes.
		[ProtoMember(107)]
		public int appRedGold { get; set; }
	}
}
