/*
 * Holds one red-packet user entry as a protobuf-net message. Six properties wrap private fields
 * and two are auto-properties, each under its own tag, so serialization goes through the
 * properties rather than the fields.
 */
namespace GameRanking.Pack {
	using ProtoBuf;

	/// <summary>
	/// One entry in the red-packet user list. Its tags start at 121 and must match the server.
	/// </summary>
	[ProtoContract]
	public class RedPacketUser {
		private int userId;

		private string userName;

		private float receipt;

		private string phoneNumber;

		private string city;

		private int status;

		public RedPacketUser() {
		}

		[ProtoMember(121)]
		public int UserId {
			get {
				return this.userId;
			}
			set {
				this.userId = value;
			}
		}

		/// <summary>
		/// The wire name nickName reads and writes userName; fishValue, openId and region likewise
		/// use receipt, phoneNumber and city.
		/// </summary>
		[ProtoMember(122)]
		public string nickName {
			get {
				return this.userName;
			}
			set {
				this.userName = value;
			}
		}

		[ProtoMember(123)]
		public float fishValue {
			get {
				return this.receipt;
			}
			set {
				this.receipt = value;
			}
		}

		[ProtoMember(124)]
		public string openId {
			get {
				return this.phoneNumber;
			}
			set {
				this.phoneNumber = value;
			}
		}

		[ProtoMember(125)]
		public string region {
			get {
				return this.city;
			}
			set {
				this.city = value;
			}
		}

		[ProtoMember(126)]
		public int Status {
			get {
				return this.status;
			}
			set {
				this.status = value;
			}
		}
		// Members the client reads or writes.
		[ProtoMember(127)]
		public int createTime { get; set; }
		/// <summary>
		/// Tags 121 to 128 are all taken, so a new member needs an unused tag such as 129.
		/// </summary>
		[ProtoMember(128)]
		public int redHeadChar { get; set; }
	}
}
