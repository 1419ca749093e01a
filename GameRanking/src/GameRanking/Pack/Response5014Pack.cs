/*
 * Protobuf message bundling one large reply: money and expiry values, phone and withdrawal
 * strings, a RedPacketUser list, RP and snowflake counters, and a block of time, state and
 * buy-count fields. Properties only read or write their values; nothing is computed or checked.
 */
namespace GameRanking.Pack {
	using System;
	using System.Collections.Generic;
	using ProtoBuf;

	[ProtoContract]
	public class Response5014Pack {
		private int money;

		private DateTime expireDate;

		private float receipt;

		private int typeCode;

		private string userPhone;

		private string withdrawalCode;

		private List<RedPacketUser> userList;

		private string msg;

		private int rp;

		private int rpLeft;

		private int rpUsed;

		private int snowflake;

		private int maxSnowflake;

		private bool isUseSnowFlake;

		public Response5014Pack() {
			// Assigns through the list property setter, so userList starts as an empty list while
			// the string fields start null.
			this.list = new List<RedPacketUser>();
		}

		[ProtoMember(101)]
		public int Money {
			get {
				return this.money;
			}
			set {
				this.money = value;
			}
		}

		/// <summary>
		/// Number 102 is not used by this class; tags only need to be unique.
		/// </summary>
		[ProtoMember(103)]
		public DateTime ExpireDate {
			get {
				return this.expireDate;
			}
			set {
				this.expireDate = value;
			}
		}

		[ProtoMember(104)]
		public float Receipt {
			get {
				return this.receipt;
			}
			set {
				this.receipt = value;
			}
		}

		[ProtoMember(105)]
		public int TypeCode {
			get {
				return this.typeCode;
			}
			set {
				this.typeCode = value;
			}
		}

		[ProtoMember(106)]
		public string UserPhone {
			get {
				return this.userPhone;
			}
			set {
				this.userPhone = value;
			}
		}

		[ProtoMember(107)]
		public string WithdrawalCode {
			get {
				return this.withdrawalCode;
			}
			set {
				this.withdrawalCode = value;
			}
		}

		/// <summary>
		/// Field 110 is exposed as a lowercase property named list and backed by userList;
		/// protobuf-net matches fields by tag number, not by property name.
		/// </summary>
		[ProtoMember(110)]
		public List<RedPacketUser> list {
			get {
				return this.userList;
			}
			set {
				this.userList = value;
			}
		}

		[ProtoMember(111)]
		public string Msg {
			get {
				return this.msg;
			}
			set {
				this.msg = value;
			}
		}

		[ProtoMember(112)]
		public int RP {
			get {
				return this.rp;
			}
			set {
				this.rp = value;
			}
		}

		[ProtoMember(113)]
		public int RpLeft {
			get {
				return this.rpLeft;
			}
			set {
				this.rpLeft = value;
			}
		}

		[ProtoMember(114)]
		public int RpUsed {
			get {
				return this.rpUsed;
			}
			set {
				this.rpUsed = value;
			}
		}

		[ProtoMember(115)]
		public int Snowflake {
			get {
				return this.snowflake;
			}
			set {
				this.snowflake = value;
			}
		}

		[ProtoMember(116)]
		public int MaxSnowflake {
			get {
				return this.maxSnowflake;
			}
			set {
				this.maxSnowflake = value;
			}
		}

		[ProtoMember(117)]
		public bool IsUseSnowFlake {
			get {
				return this.isUseSnowFlake;
			}
			set {
				this.isUseSnowFlake = value;
			}
		}
		// Members the client reads or writes.
		[ProtoMember(118)]
		public DateTime beginTime { get; set; }
		[ProtoMember(119)]
		public DateTime endTime { get; set; }
		/// <summary>
		/// A long, unlike the int counters around it, so it can hold values outside the 32-bit
		/// range.
		/// </summary>
		[ProtoMember(120)]
		public long distTime { get; set; }
		[ProtoMember(121)]
		public int state { get; set; }
		[ProtoMember(122)]
		public DateTime serTime { get; set; }
		[ProtoMember(123)]
		public DateTime netEndTime { get; set; }
		[ProtoMember(124)]
		public int netEntryEndTime { get; set; }
		[ProtoMember(125)]
		public int isStartReq { get; set; }
		[ProtoMember(126)]
		public int signAheadMinutes { get; set; }
		[ProtoMember(127)]
		public int buyCount { get; set; }
		[ProtoMember(128)]
		public int maxBuyCount { get; set; }
		[ProtoMember(129)]
		public int processTime { get; set; }
		/// <summary>
		/// Protobuf encodes this bool as a varint 0 or 1.
		/// </summary>
		[ProtoMember(130)]
		public bool isSignUp { get; set; }
	}
}
