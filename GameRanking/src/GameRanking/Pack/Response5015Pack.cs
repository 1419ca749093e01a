/*
 * Protobuf message carrying an int bonus in field 101 and a DateTime receipt time in field 102.
 */
namespace GameRanking.Pack {
	using System;
	using ProtoBuf;

	[ProtoContract]
	public class Response5015Pack {
		private int bonus;

		private DateTime receiptTime;

		public Response5015Pack() {
		}

		[ProtoMember(101)]
		public int Bonus {
			get {
				return this.bonus;
			}
			set {
				this.bonus = value;
			}
		}

		[ProtoMember(102)]
		public DateTime ReceiptTime {
			get {
				return this.receiptTime;
			}
			set {
				this.receiptTime = value;
			}
		}
	}
}
