/*
 * Protobuf message pairing a stage number and result with two DateTime values and an int
 * activeEnd. The properties only store and return their values, with no checks.
 */
namespace GameRanking.Pack {
	using System;
	using ProtoBuf;

	[ProtoContract]
	public class Response5012Pack {
		private int stage;

		/// <summary>
		/// DateTime fields default to DateTime.MinValue until set.
		/// </summary>
		private DateTime time;

		private int result;

		public Response5012Pack() {
		}

		[ProtoMember(101)]
		public int Stage {
			get {
				return this.stage;
			}
			set {
				this.stage = value;
			}
		}

		[ProtoMember(102)]
		public DateTime Time {
			get {
				return this.time;
			}
			set {
				this.time = value;
			}
		}

		[ProtoMember(103)]
		public int Result {
			get {
				return this.result;
			}
			set {
				this.result = value;
			}
		}
		// Members the client reads or writes.
		[ProtoMember(104)]
		public DateTime goldMonthlyCardend { get; set; }
		[ProtoMember(105)]
		public int activeEnd { get; set; }
	}
}
