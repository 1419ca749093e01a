/*
 * Protobuf message returning a string list, an int result, a diamond count and a second string
 * list, each under its own ProtoMember number.
 */
namespace GameRanking.Pack {
	using System.Collections.Generic;
	using ProtoBuf;

	[ProtoContract]
	public class Response5010Pack {
		private List<string> usePosList;

		private int result;

		public Response5010Pack() {
			this.UsePosList = new List<string>();
		}

		[ProtoMember(101)]
		public List<string> UsePosList {
			get {
				return this.usePosList;
			}
			set {
				this.usePosList = value;
			}
		}

		[ProtoMember(102)]
		public int Result {
			get {
				return this.result;
			}
			set {
				this.result = value;
			}
		}
		// Members the client reads or writes.
		[ProtoMember(103)]
		public int diamond { get; set; }
		/// <summary>
		/// Unlike UsePosList, this list is not created in the constructor, so it stays null until
		/// assigned or deserialized.
		/// </summary>
		[ProtoMember(104)]
		public List<string> ongetOrderList { get; set; }
	}
}
