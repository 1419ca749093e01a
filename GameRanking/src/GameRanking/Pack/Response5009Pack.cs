/*
 * Protobuf message with one string, the notice, carried in field 101.
 */
namespace GameRanking.Pack {
	using ProtoBuf;

	[ProtoContract]
	public class Response5009Pack {
		private string notice;
		public Response5009Pack() {
		}

		[ProtoMember(101)]
		public string Notice {
			get {
				return this.notice;
			}
			set {
				this.notice = value;
			}
		}
	}
}
