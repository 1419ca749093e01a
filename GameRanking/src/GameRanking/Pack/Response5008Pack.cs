/*
 * Protocol Buffers message holding an int coin and rank, two string lists, an order start index
 * and a message index; protobuf-net maps each property to its ProtoMember number.
 */
namespace GameRanking.Pack {
	using System.Collections.Generic;
	using ProtoBuf;

	[ProtoContract]
	public class Response5008Pack {
		private int coin;

		private int rank;

		private List<string> usePosList;

		public Response5008Pack() {
			// Only UsePosList and msgValue start as empty lists, so they serialize with zero
			// entries rather than being null.
			this.UsePosList = new List<string>();
		}

		[ProtoMember(101)]
		public int Coin {
			get {
				return this.coin;
			}
			set {
				this.coin = value;
			}
		}

		[ProtoMember(102)]
		public int Rank {
			get {
				return this.rank;
			}
			set {
				this.rank = value;
			}
		}

		[ProtoMember(110)]
		public List<string> UsePosList {
			get {
				return this.usePosList;
			}
			set {
				this.usePosList = value;
			}
		}
		// Members the client reads or writes.
		[ProtoMember(111)]
		public int orderBegin { get; set; }
		[ProtoMember(112)]
		public List<string> msgValue { get; set; } = new List<string>();
		[ProtoMember(113)]
		public int nMsgIndex { get; set; }
	}
}
