/*
 * Protobuf message holding an int stages value in field 101 and an int tokenCode in field 102.
 */
namespace GameRanking.Pack {
	using ProtoBuf;

	[ProtoContract]
	public class Response5011Pack {
		private int stages;

		public Response5011Pack() {
		}

		[ProtoMember(101)]
		public int Stages {
			get {
				return this.stages;
			}
			set {
				this.stages = value;
			}
		}
		// Members the client reads or writes.
		[ProtoMember(102)]
		public int tokenCode { get; set; }
	}
}
