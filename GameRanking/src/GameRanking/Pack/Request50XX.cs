/*
 * Defines ten protobuf-net request contracts, Request5001Pack through Request5010Pack, that only
 * hold values for serialization and carry no behavior. Every class uses the same layout:
 * properties with explicit backing fields tagged from 101, then auto-properties tagged from 121,
 * or from 131 in Request5001Pack, always ending with CMD and subCMD strings. Tag numbers are
 * scoped to a class, so the same number can carry different members. For example, tag 120 is
 * Md5CheckCode in most classes, ModifyTime in Request5007Pack and SystemChargeId in
 * Request5008Pack. Sender and receiver must agree on each class's numbers and types.
 */
using System;
using System.Collections.Generic;

namespace GameRanking.Pack
{
    /// <summary>
    /// This is the largest contract here. Its first block runs past 111 to ModifyTime at 121 and
    /// Md5CheckCode at 130, which is why its auto-properties start at 131 instead of 121.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class Request5001Pack
    {

        private string _name;
        [global::ProtoBuf.ProtoMember(101)]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private int _iconId;
        [global::ProtoBuf.ProtoMember(102)]
        public int IconId
        {
            get { return _iconId; }
            set { _iconId = value; }
        }

        private float _x;
        /// <summary>
        /// X is a float, written as a 32-bit fixed-width value, while Y at tag 105 is a string;
        /// tags 104 and 106 are not assigned in this class.
        /// </summary>
        [global::ProtoBuf.ProtoMember(103)]
        public float X
        {
            get { return _x; }
            set { _x = value; }
        }

        private string _y;
        [global::ProtoBuf.ProtoMember(105)]
        public string Y
        {
            get { return _y; }
            set { _y = value; }
        }

        private bool _assignLeader;
        /// <summary>
        /// A bool goes on the wire as a varint holding 0 or 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(107)]
        public bool AssignLeader
        {
            get { return _assignLeader; }
            set { _assignLeader = value; }
        }

        private string _assignPassword;
        [global::ProtoBuf.ProtoMember(108)]
        public string AssignPassword
        {
            get { return _assignPassword; }
            set { _assignPassword = value; }
        }

        private string _assignMemberName;
        [global::ProtoBuf.ProtoMember(109)]
        public string AssignMemberName
        {
            get { return _assignMemberName; }
            set { _assignMemberName = value; }
        }

        private string _assignAppellation;
        [global::ProtoBuf.ProtoMember(110)]
        public string AssignAppellation
        {
            get { return _assignAppellation; }
            set { _assignAppellation = value; }
        }

        private int _assignIconId;
        [global::ProtoBuf.ProtoMember(111)]
        public int AssignIconId
        {
            get { return _assignIconId; }
            set { _assignIconId = value; }
        }

        private string _assignMemberId;
        [global::ProtoBuf.ProtoMember(112)]
        public string AssignMemberId
        {
            get { return _assignMemberId; }
            set { _assignMemberId = value; }
        }

        private string _assignTroopsId;
        [global::ProtoBuf.ProtoMember(113)]
        public string AssignTroopsId
        {
            get { return _assignTroopsId; }
            set { _assignTroopsId = value; }
        }

        private string _modifyTime;
        /// <summary>
        /// ModifyTime sits at 121 here, while several other classes in this file put it at 111, so
        /// tag numbers cannot be carried over from one class to another by position.
        /// </summary>
        [global::ProtoBuf.ProtoMember(121)]
        public string ModifyTime
        {
            get { return _modifyTime; }
            set { _modifyTime = value; }
        }

        private string _md5CheckCode;
        /// <summary>
        /// Md5CheckCode is held as an opaque string; this class neither computes nor verifies it,
        /// and it is serialized exactly as assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(130)]
        public string Md5CheckCode
        {
            get { return _md5CheckCode; }
            set { _md5CheckCode = value; }
        }
        // Members the client reads or writes.
        [global::ProtoBuf.ProtoMember(131)]
        public int userId { get; set; }
        [global::ProtoBuf.ProtoMember(132)]
        public string uid { get; set; }
        [global::ProtoBuf.ProtoMember(133)]
        public string param { get; set; }
        /// <summary>
        /// payValue is a float, so amounts keep only single precision: 123456.78 is stored as the
        /// nearest float, 123456.78125, and that is what the receiver reads.
        /// </summary>
        [global::ProtoBuf.ProtoMember(134)]
        public float payValue { get; set; }
        /// <summary>
        /// performance is a second bool in this class, encoded the same way as AssignLeader.
        /// </summary>
        [global::ProtoBuf.ProtoMember(135)]
        public bool performance { get; set; }
        [global::ProtoBuf.ProtoMember(136)]
        public string buySrc { get; set; }
        [global::ProtoBuf.ProtoMember(137)]
        public string tcode { get; set; }
        [global::ProtoBuf.ProtoMember(138)]
        public string channelOrder { get; set; }
        [global::ProtoBuf.ProtoMember(139)]
        public int mode { get; set; }
        [global::ProtoBuf.ProtoMember(140)]
        public string tplat { get; set; }
        [global::ProtoBuf.ProtoMember(141)]
        public string toperator { get; set; }
        /// <summary>
        /// CMD and subCMD are the last two tags in every class of this file, here 142 and 143.
        /// </summary>
        [global::ProtoBuf.ProtoMember(142)]
        public string CMD { get; set; }
        [global::ProtoBuf.ProtoMember(143)]
        public string subCMD { get; set; }
    }

    /// <summary>
    /// Request5002Pack uses the common layout: three members at 101 to 103, ModifyTime at 111,
    /// Md5CheckCode at 120 and auto-properties at 121 to 125.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class Request5002Pack
    {

        private string _teamId;
        [global::ProtoBuf.ProtoMember(101)]
        public string TeamId
        {
            get { return _teamId; }
            set { _teamId = value; }
        }

        private int _position;
        [global::ProtoBuf.ProtoMember(102)]
        public int Position
        {
            get { return _position; }
            set { _position = value; }
        }

        private string _memberId;
        [global::ProtoBuf.ProtoMember(103)]
        public string MemberId
        {
            get { return _memberId; }
            set { _memberId = value; }
        }

        private string _modifyTime;
        [global::ProtoBuf.ProtoMember(111)]
        public string ModifyTime
        {
            get { return _modifyTime; }
            set { _modifyTime = value; }
        }

        private string _md5CheckCode;
        [global::ProtoBuf.ProtoMember(120)]
        public string Md5CheckCode
        {
            get { return _md5CheckCode; }
            set { _md5CheckCode = value; }
        }
        // Members the client reads or writes.
        [global::ProtoBuf.ProtoMember(121)]
        public int userId { get; set; }
        [global::ProtoBuf.ProtoMember(122)]
        public string uid { get; set; }
        /// <summary>
        /// orderId is a string in this class and in Request5009Pack but an int in Request5008Pack;
        /// each is a separate contract, so moving a value between them needs a conversion.
        /// </summary>
        [global::ProtoBuf.ProtoMember(123)]
        public string orderId { get; set; }
        [global::ProtoBuf.ProtoMember(124)]
        public string CMD { get; set; }
        [global::ProtoBuf.ProtoMember(125)]
        public string subCMD { get; set; }
    }

    /// <summary>
    /// Request5003Pack has no ModifyTime; tag 111 holds FightVersion instead, and with nothing
    /// between uid and CMD in the auto block, CMD and subCMD take 123 and 124.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class Request5003Pack
    {

        private string _playerId;
        [global::ProtoBuf.ProtoMember(101)]
        public string PlayerId
        {
            get { return _playerId; }
            set { _playerId = value; }
        }

        private int _round;
        /// <summary>
        /// Round is a plain int with no range check; any 32-bit value is accepted and serialized.
        /// </summary>
        [global::ProtoBuf.ProtoMember(102)]
        public int Round
        {
            get { return _round; }
            set { _round = value; }
        }

        private string _fightVersion;
        [global::ProtoBuf.ProtoMember(111)]
        public string FightVersion
        {
            get { return _fightVersion; }
            set { _fightVersion = value; }
        }

        private string _md5CheckCode;
        [global::ProtoBuf.ProtoMember(120)]
        public string Md5CheckCode
        {
            get { return _md5CheckCode; }
            set { _md5CheckCode = value; }
        }
        // Members the client reads or writes.
        [global::ProtoBuf.ProtoMember(121)]
        public int userId { get; set; }
        [global::ProtoBuf.ProtoMember(122)]
        public string uid { get; set; }
        [global::ProtoBuf.ProtoMember(123)]
        public string CMD { get; set; }
        [global::ProtoBuf.ProtoMember(124)]
        public string subCMD { get; set; }
    }

    /// <summary>
    /// Mirrors Request5003Pack tag for tag and type for type, with FightStart at 111 in place of
    /// FightVersion.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class Request5004Pack
    {

        private string _playerId;
        [global::ProtoBuf.ProtoMember(101)]
        public string PlayerId
        {
            get { return _playerId; }
            set { _playerId = value; }
        }

        private int _round;
        [global::ProtoBuf.ProtoMember(102)]
        public int Round
        {
            get { return _round; }
            set { _round = value; }
        }

        private string _fightStart;
        [global::ProtoBuf.ProtoMember(111)]
        public string FightStart
        {
            get { return _fightStart; }
            set { _fightStart = value; }
        }

        private string _md5CheckCode;
        [global::ProtoBuf.ProtoMember(120)]
        public string Md5CheckCode
        {
            get { return _md5CheckCode; }
            set { _md5CheckCode = value; }
        }
        // Members the client reads or writes.
        [global::ProtoBuf.ProtoMember(121)]
        public int userId { get; set; }
        [global::ProtoBuf.ProtoMember(122)]
        public string uid { get; set; }
        [global::ProtoBuf.ProtoMember(123)]
        public string CMD { get; set; }
        [global::ProtoBuf.ProtoMember(124)]
        public string subCMD { get; set; }
    }

    /// <summary>
    /// Request5005Pack puts ModifyTime at 103 and ModifyUser at 111, unlike classes such as
    /// Request5002Pack that use 111 for ModifyTime.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class Request5005Pack
    {

        private string _mailId;
        [global::ProtoBuf.ProtoMember(101)]
        public string MailId
        {
            get { return _mailId; }
            set { _mailId = value; }
        }

        private int _status;
        [global::ProtoBuf.ProtoMember(102)]
        public int Status
        {
            get { return _status; }
            set { _status = value; }
        }

        private string _modifyTime;
        [global::ProtoBuf.ProtoMember(103)]
        public string ModifyTime
        {
            get { return _modifyTime; }
            set { _modifyTime = value; }
        }

        private string _modifyUser;
        [global::ProtoBuf.ProtoMember(111)]
        public string ModifyUser
        {
            get { return _modifyUser; }
            set { _modifyUser = value; }
        }

        private string _md5CheckCode;
        [global::ProtoBuf.ProtoMember(120)]
        public string Md5CheckCode
        {
            get { return _md5CheckCode; }
            set { _md5CheckCode = value; }
        }
        // Members the client reads or writes.
        [global::ProtoBuf.ProtoMember(121)]
        public int userId { get; set; }
        [global::ProtoBuf.ProtoMember(122)]
        public string uid { get; set; }
        /// <summary>
        /// code takes tag 123, which pushes CMD and subCMD to 124 and 125.
        /// </summary>
        [global::ProtoBuf.ProtoMember(123)]
        public string code { get; set; }
        [global::ProtoBuf.ProtoMember(124)]
        public string CMD { get; set; }
        [global::ProtoBuf.ProtoMember(125)]
        public string subCMD { get; set; }
    }

    /// <summary>
    /// Here uid is a backing-field property at tag 101, not an auto-property at 122, and tag 122
    /// carries comment instead, so uid sits under a different wire number than in the other classes
    /// of this file.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class Request5006Pack
    {

        private string _uid;
        [global::ProtoBuf.ProtoMember(101)]
        public string uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        private int _cluster;
        [global::ProtoBuf.ProtoMember(102)]
        public int Cluster
        {
            get { return _cluster; }
            set { _cluster = value; }
        }

        private string _isFe;
        /// <summary>
        /// IsFe is declared as a string, so it is serialized as length-prefixed text rather than as
        /// a 0 or 1 varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(103)]
        public string IsFe
        {
            get { return _isFe; }
            set { _isFe = value; }
        }

        private string _modifyTime;
        [global::ProtoBuf.ProtoMember(111)]
        public string ModifyTime
        {
            get { return _modifyTime; }
            set { _modifyTime = value; }
        }

        private string _md5CheckCode;
        [global::ProtoBuf.ProtoMember(120)]
        public string Md5CheckCode
        {
            get { return _md5CheckCode; }
            set { _md5CheckCode = value; }
        }
        // Members the client reads or writes.
        [global::ProtoBuf.ProtoMember(121)]
        public int userId { get; set; }
        [global::ProtoBuf.ProtoMember(122)]
        public string comment { get; set; }
        [global::ProtoBuf.ProtoMember(123)]
        public string CMD { get; set; }
        [global::ProtoBuf.ProtoMember(124)]
        public string subCMD { get; set; }
    }

    /// <summary>
    /// Request5007Pack has no Md5CheckCode; ModifyTime moves to tag 120, and Message takes 111.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class Request5007Pack
    {

        private string _giver;
        [global::ProtoBuf.ProtoMember(101)]
        public string Giver
        {
            get { return _giver; }
            set { _giver = value; }
        }

        private int _type;
        /// <summary>
        /// Type at 102 is an int, while SubType and Sharetype at 103 and 104 are strings.
        /// </summary>
        [global::ProtoBuf.ProtoMember(102)]
        public int Type
        {
            get { return _type; }
            set { _type = value; }
        }

        private string _subType;
        [global::ProtoBuf.ProtoMember(103)]
        public string SubType
        {
            get { return _subType; }
            set { _subType = value; }
        }

        private string _sharetype;
        [global::ProtoBuf.ProtoMember(104)]
        public string Sharetype
        {
            get { return _sharetype; }
            set { _sharetype = value; }
        }

        private string _message;
        [global::ProtoBuf.ProtoMember(111)]
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        private string _modifyTime;
        [global::ProtoBuf.ProtoMember(120)]
        public string ModifyTime
        {
            get { return _modifyTime; }
            set { _modifyTime = value; }
        }
        // Members the client reads or writes.
        [global::ProtoBuf.ProtoMember(121)]
        public int userId { get; set; }
        [global::ProtoBuf.ProtoMember(122)]
        public string uid { get; set; }
        [global::ProtoBuf.ProtoMember(123)]
        public string content { get; set; }
        [global::ProtoBuf.ProtoMember(124)]
        public string color { get; set; }
        [global::ProtoBuf.ProtoMember(125)]
        public string CMD { get; set; }
        [global::ProtoBuf.ProtoMember(126)]
        public string subCMD { get; set; }
    }

    /// <summary>
    /// Request5008Pack carries neither ModifyTime nor Md5CheckCode; tag 111 holds GameKey and tag
    /// 120 holds SystemChargeId.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class Request5008Pack
    {

        private string _guardLogId;
        [global::ProtoBuf.ProtoMember(101)]
        public string GuardLogId
        {
            get { return _guardLogId; }
            set { _guardLogId = value; }
        }

        private int _billingType;
        /// <summary>
        /// BillingType, PaymentType and ChargeType are plain ints with no range check; a negative
        /// value is still accepted and is written as a ten-byte varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(102)]
        public int BillingType
        {
            get { return _billingType; }
            set { _billingType = value; }
        }

        private int _paymentType;
        [global::ProtoBuf.ProtoMember(103)]
        public int PaymentType
        {
            get { return _paymentType; }
            set { _paymentType = value; }
        }

        private int _chargeType;
        [global::ProtoBuf.ProtoMember(104)]
        public int ChargeType
        {
            get { return _chargeType; }
            set { _chargeType = value; }
        }

        private string _gameKey;
        [global::ProtoBuf.ProtoMember(111)]
        public string GameKey
        {
            get { return _gameKey; }
            set { _gameKey = value; }
        }

        private string _systemChargeId;
        [global::ProtoBuf.ProtoMember(120)]
        public string SystemChargeId
        {
            get { return _systemChargeId; }
            set { _systemChargeId = value; }
        }
        // Members the client reads or writes.
        [global::ProtoBuf.ProtoMember(121)]
        public int userId { get; set; }
        [global::ProtoBuf.ProtoMember(122)]
        public string uid { get; set; }
        /// <summary>
        /// orderId is an int in this class, so it is written as a varint, not as text.
        /// </summary>
        [global::ProtoBuf.ProtoMember(123)]
        public int orderId { get; set; }
        /// <summary>
        /// msgIndex is another plain int, following orderId at 124.
        /// </summary>
        [global::ProtoBuf.ProtoMember(124)]
        public int msgIndex { get; set; }
        [global::ProtoBuf.ProtoMember(125)]
        public string CMD { get; set; }
        [global::ProtoBuf.ProtoMember(126)]
        public string subCMD { get; set; }
    }

    /// <summary>
    /// Request5009Pack matches Request5002Pack's auto block tag for tag, but its first block holds
    /// PlayerId, Round and FightEnd at 101 to 103.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class Request5009Pack
    {

        private string _playerId;
        [global::ProtoBuf.ProtoMember(101)]
        public string PlayerId
        {
            get { return _playerId; }
            set { _playerId = value; }
        }

        private int _round;
        [global::ProtoBuf.ProtoMember(102)]
        public int Round
        {
            get { return _round; }
            set { _round = value; }
        }

        private string _fightEnd;
        [global::ProtoBuf.ProtoMember(103)]
        public string FightEnd
        {
            get { return _fightEnd; }
            set { _fightEnd = value; }
        }

        private string _modifyTime;
        [global::ProtoBuf.ProtoMember(111)]
        public string ModifyTime
        {
            get { return _modifyTime; }
            set { _modifyTime = value; }
        }

        private string _md5CheckCode;
        [global::ProtoBuf.ProtoMember(120)]
        public string Md5CheckCode
        {
            get { return _md5CheckCode; }
            set { _md5CheckCode = value; }
        }
        // Members the client reads or writes.
        [global::ProtoBuf.ProtoMember(121)]
        public int userId { get; set; }
        [global::ProtoBuf.ProtoMember(122)]
        public string uid { get; set; }
        [global::ProtoBuf.ProtoMember(123)]
        public string orderId { get; set; }
        [global::ProtoBuf.ProtoMember(124)]
        public string CMD { get; set; }
        [global::ProtoBuf.ProtoMember(125)]
        public string subCMD { get; set; }
    }

    /// <summary>
    /// Request5010Pack is the only class in this file with repeated members; both lists hold
    /// strings and start out empty, so they are not null unless a caller assigns null.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class Request5010Pack
    {

        private string _teamId;
        [global::ProtoBuf.ProtoMember(101)]
        public string TeamId
        {
            get { return _teamId; }
            set { _teamId = value; }
        }

        private int _position;
        [global::ProtoBuf.ProtoMember(102)]
        public int Position
        {
            get { return _position; }
            set { _position = value; }
        }

        /// <summary>
        /// HeroIds starts as an empty list so elements can be added straight away. Each element
        /// goes on the wire as its own entry under tag 103. An empty list writes nothing, so after
        /// a round trip the reader gets the empty list from this initializer rather than null.
        /// </summary>
        private List<string> _heroIds = new List<string>();
        [global::ProtoBuf.ProtoMember(103)]
        public List<string> HeroIds
        {
            get { return _heroIds; }
            set { _heroIds = value; }
        }

        private string _modifyTime;
        [global::ProtoBuf.ProtoMember(111)]
        public string ModifyTime
        {
            get { return _modifyTime; }
            set { _modifyTime = value; }
        }

        private string _md5CheckCode;
        [global::ProtoBuf.ProtoMember(120)]
        public string Md5CheckCode
        {
            get { return _md5CheckCode; }
            set { _md5CheckCode = value; }
        }
        // Members the client reads or writes.
        [global::ProtoBuf.ProtoMember(121)]
        public int userId { get; set; }
        [global::ProtoBuf.ProtoMember(122)]
        public string uid { get; set; }
        [global::ProtoBuf.ProtoMember(123)]
        public List<string> orderList { get; set; } = new List<string>();
        [global::ProtoBuf.ProtoMember(124)]
        public string CMD { get; set; }
        [global::ProtoBuf.ProtoMember(125)]
        public string subCMD { get; set; }
    }
}
