/*
 * Protobuf header message using tags 1 to 9 for version, connection status, error code, message
 * and timeout strings, command, player counts and body type. Warning CS1591 is switched off so the
 * public members need no XML doc comments.
 */
#pragma warning disable 1591

namespace GameRanking.Pack
{
	using ProtoBuf;

	[ProtoContract]
	public class ResponsePack
	{
		private int version;

		private int constatus;

		private int result;

		private string message;

		private string timeOut;

		public ResponsePack()
		{
		}

		[ProtoMember(1)]
		public int Version
		{
			get
			{
				return this.version;
			}

			set
			{
				this.version = value;
			}
		}

		[ProtoMember(2)]
		public int Constatus
		{
			get
			{
				return this.constatus;
			}

			set
			{
				this.constatus = value;
			}
		}

		/// <summary>
		/// ErrorCode reads and writes the field named result.
		/// </summary>
		[ProtoMember(3)]
		public int ErrorCode
		{
			get
			{
				return this.result;
			}

			set
			{
				this.result = value;
			}
		}

		[ProtoMember(4)]
		public string Message
		{
			get
			{
				return this.message;
			}

			set
			{
				this.message = value;
			}
		}

		[ProtoMember(5)]
		public string TimeOut
		{
			get
			{
				return this.timeOut;
			}

			set
			{
				this.timeOut = value;
			}
		}
		// Members the client reads or writes.
		[ProtoMember(6)]
		public int CMD { get; set; }
		[ProtoMember(7)]
		public int CurrentPlayers { get; set; }
		[ProtoMember(8)]
		public int AllPlayers { get; set; }
		[ProtoMember(9)]
		public int bodyType { get; set; }
	}
}
