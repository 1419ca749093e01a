/*
 * Defines two protobuf-net message contracts, Request4005Pack and Request4006Pack, that only hold
 * values for serialization and carry no behavior. Each public property is bound to a wire field
 * number by its ProtoMember attribute. That number, not the property name, identifies the value on
 * the wire, so properties can be renamed freely but a number cannot change without breaking the
 * other end. Each class has two blocks: properties with explicit backing fields tagged from 101,
 * then auto-properties tagged from 121. A sender fills an instance and a receiver reads one back,
 * and both must agree on every tag and type.
 */
namespace GameRanking.Pack
{
    /// <summary>
    /// ProtoContract opts the class into protobuf-net serialization; only members that carry
    /// ProtoMember take part, each under the number it is given.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class Request4005Pack
    {

        private string _heroId;
        [global::ProtoBuf.ProtoMember(101)]
        public string HeroId
        {
            get { return _heroId; }
            set { _heroId = value; }
        }

        private int _level;
        [global::ProtoBuf.ProtoMember(102)]
        public int Level
        {
            get { return _level; }
            set { _level = value; }
        }

        private int _starLevel;
        [global::ProtoBuf.ProtoMember(103)]
        public int StarLevel
        {
            get { return _starLevel; }
            set { _starLevel = value; }
        }

        private int _chooseType;
        [global::ProtoBuf.ProtoMember(104)]
        public int ChooseType
        {
            get { return _chooseType; }
            set { _chooseType = value; }
        }

        private string _chooseItemId;
        [global::ProtoBuf.ProtoMember(105)]
        public string ChooseItemId
        {
            get { return _chooseItemId; }
            set { _chooseItemId = value; }
        }

        private float _heroExperience;
        /// <summary>
        /// A float member is written as a 32-bit fixed-width value, so it keeps single precision
        /// across the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(106)]
        public float HeroExperience
        {
            get { return _heroExperience; }
            set { _heroExperience = value; }
        }

        private string _modifyTime;
        /// <summary>
        /// Tags jump from 106 to 111, so numbers in between are free for new members; a number
        /// already in use must keep its meaning for both sender and receiver.
        /// </summary>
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
        /// <summary>
        /// The auto-properties continue the numbering at 121, right after Md5CheckCode at 120.
        /// </summary>
        [global::ProtoBuf.ProtoMember(122)]
        public string uid { get; set; }
        [global::ProtoBuf.ProtoMember(123)]
        public int mode { get; set; }
        /// <summary>
        /// spendGolds is a float, so it holds about seven significant decimal digits.
        /// </summary>
        [global::ProtoBuf.ProtoMember(124)]
        public float spendGolds { get; set; }
    }

    /// <summary>
    /// Uses the same two-block layout as Request4005Pack, but tag numbers are scoped to each class,
    /// so tag 123 here carries openId rather than mode, and 124 carries CMD.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class Request4006Pack
    {

        private string _equipId;
        [global::ProtoBuf.ProtoMember(101)]
        public string EquipId
        {
            get { return _equipId; }
            set { _equipId = value; }
        }

        private int _level;
        [global::ProtoBuf.ProtoMember(102)]
        public int Level
        {
            get { return _level; }
            set { _level = value; }
        }

        private string _intensifyingId;
        [global::ProtoBuf.ProtoMember(103)]
        public string IntensifyingId
        {
            get { return _intensifyingId; }
            set { _intensifyingId = value; }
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
        public string openId { get; set; }
        [global::ProtoBuf.ProtoMember(124)]
        public string CMD { get; set; }
        [global::ProtoBuf.ProtoMember(125)]
        public string subCMD { get; set; }
    }
}
