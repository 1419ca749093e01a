/*
 * Declares protobuf-net message contracts. MessagePack carries a type, an error code, a content
 * string, an extend value, a player count, a session id and a user id under field numbers 1 to 7.
 * Request1001Pack carries a page and a number under field numbers 101 and 102.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace GameRanking.Pack {
  #region Messages

  [global::ProtoBuf.ProtoContractAttribute()]
   public class MessagePack {
    private int _type;
    private int _result;
    private string _content;
    private int _extend;

    [global::ProtoBuf.ProtoMemberAttribute(1)]
     public int type {
      get { return _type; }
      set { _type = value; }
    }

    /// <summary>
    /// Peers match this field by tag 2, not by name, and it reads and writes _result, so renaming
    /// the property or the field leaves the wire format unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2)]
     public int ErrorCode {
      get { return _result; }
      set { _result = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(3)]
     public string content {
      get { return _content; }
      set { _content = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(4)]
     public int extend {
      get { return _extend; }
      set { _extend = value; }
    }
    // Members the client reads or writes.
    [global::ProtoBuf.ProtoMember(5)]
    public int PlayerCount { get; set; }
    [global::ProtoBuf.ProtoMember(6)]
    public string uiSessionID { get; set; }
    [global::ProtoBuf.ProtoMember(7)]
    public int uiUserID { get; set; }
  }

  [global::ProtoBuf.ProtoContractAttribute()]
   public class Request1001Pack {
    private int _page;
    private int _number;

    /// <summary>
    /// Tags 101 and 102 identify these fields on the wire, so changing them breaks messages
    /// exchanged with peers built on the old numbers.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(101)]
     public int page {
      get { return _page; }
      set { _page = value; }
    }

    [global::ProtoBuf.ProtoMemberAttribute(102)]
     public int number {
      get { return _number; }
      set { _number = value; }
    }
  }

  #endregion
  
}

#endregion Designer generated code
