/*
 * Defines the protobuf-net message contracts for rank entries, game info, sound, bullet-comment,
 * popularity, lottery and lottery-winner replies, with no logic beyond storing values. Each class
 * is a ProtoContract, and each property's ProtoMember number is its field number on the wire, so
 * the numbers have to stay stable for serialized data to keep reading correctly. Nested types link
 * the messages: DanMuItemList and Response3002Pack hold lists of item messages, and
 * Response4002Pack holds a list of WinnerUserItem. The constructors that create those lists make a
 * freshly built message start with an empty list rather than null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace GameRanking.Pack
{
    /// <summary>
    /// Field numbers run from 121 to 141 without gaps, and the wire format depends only on them.
    /// Every number here is above 15, so each field key takes two bytes. For example, tag 121 as a
    /// varint gives key 121&lt;&lt;3|0 = 968, written as 0xC8 0x07.
    /// </summary>
    [ProtoContract()]
    public class RankItem
	{
        int _RankId;
		[ProtoMember(121)]
		public int RankId
		{
			get{ return _RankId; }
			set{ _RankId =value; }
		}
        string _RankPicUrl;
		[ProtoMember(122)]
		public string RankPicUrl
		{
			get{ return _RankPicUrl; }
			set{ _RankPicUrl =value; }
		}
        string _RankName;
		[ProtoMember(123)]
		public string RankName
		{
			get{ return _RankName; }
			set{ _RankName =value; }
		}
        string _RankTag;
		[ProtoMember(124)]
		public string RankTag
		{
			get{ return _RankTag; }
			set{ _RankTag =value; }
		}
        int _UserState;
		[ProtoMember(125)]
		public int UserState
		{
			get{ return _UserState; }
			set{ _UserState =value; }
		}
        /// <summary>
        /// Score is a long, so values beyond the int range survive the round trip; it is written as
        /// a varint.
        /// </summary>
        long _Score;
		[ProtoMember(126)]
		public long Score
		{
			get{ return _Score; }
			set{ _Score =value; }
		}
        /// <summary>
        /// The backing field is named _Ranking but the property is rankingValue. Only tag 127
        /// reaches the wire, so renaming the property leaves the format unchanged, while changing
        /// the tag breaks reading existing data.
        /// </summary>
        int _Ranking;
		[ProtoMember(127)]
		public int rankingValue
		{
			get{ return _Ranking; }
			set{ _Ranking =value; }
		}
        int _DataId;
		[ProtoMember(128)]
		public int DataId
		{
			get{ return _DataId; }
			set{ _DataId =value; }
		}
        string _PublicTime;
		[ProtoMember(129)]
		public string PublicTime
		{
			get{ return _PublicTime; }
			set{ _PublicTime =value; }
		}
        /// <summary>
        /// A float goes on the wire as a fixed four-byte value, not as a varint.
        /// </summary>
        float _DanMuSpeed;
		[ProtoMember(130)]
		public float DanMuSpeed
		{
			get{ return _DanMuSpeed; }
			set{ _DanMuSpeed =value; }
		}
        int _Sex;
		[ProtoMember(131)]
		public int Sex
		{
			get{ return _Sex; }
			set{ _Sex =value; }
		}
		// Members the client reads or writes.
		[ProtoMember(132)]
		public int frozeValue { get; set; }
		[ProtoMember(133)]
		public int goldValue { get; set; }
		[ProtoMember(134)]
		public int lotteryValue { get; set; }
		[ProtoMember(135)]
		public int isReward { get; set; }
		[ProtoMember(136)]
		public int fishRedNum { get; set; }
		[ProtoMember(137)]
		public int fireCount { get; set; }
		[ProtoMember(138)]
		public int fishSkillCount { get; set; }
		[ProtoMember(139)]
		public string nickName { get; set; }
		[ProtoMember(140)]
		public int angFire { get; set; }
		[ProtoMember(141)]
		public int killCount { get; set; }
    }

    /// <summary>
    /// Numbering here starts at 102. Each contract has its own tag space, so tags shared with other
    /// classes do not clash.
    /// </summary>
    [ProtoContract()]
    public class Response2007Pack
	{
        string _GameName;
		[ProtoMember(102)]
		public string GameName
		{
			get{ return _GameName; }
			set{ _GameName =value; }
		}
        int _GameId;
		[ProtoMember(103)]
		public int GameId
		{
			get{ return _GameId; }
			set{ _GameId =value; }
		}
        string _CornerMarkPicUrl;
		[ProtoMember(104)]
		public string CornerMarkPicUrl
		{
			get{ return _CornerMarkPicUrl; }
			set{ _CornerMarkPicUrl =value; }
		}
        string _HighScorePicUrl;
		[ProtoMember(105)]
		public string HighScorePicUrl
		{
			get{ return _HighScorePicUrl; }
			set{ _HighScorePicUrl =value; }
		}
        string _HighScoreName;
		[ProtoMember(106)]
		public string HighScoreName
		{
			get{ return _HighScoreName; }
			set{ _HighScoreName =value; }
		}
        string _HighScoreTag;
		[ProtoMember(107)]
		public string HighScoreTag
		{
			get{ return _HighScoreTag; }
			set{ _HighScoreTag =value; }
		}
		// Members the client reads or writes.
		[ProtoMember(108)]
		public string regionName { get; set; }
		[ProtoMember(109)]
		public string regionTitle { get; set; }
		[ProtoMember(110)]
		public string regionPayInfoStr { get; set; }
		[ProtoMember(111)]
		public string gameRegion { get; set; }
    }

    /// <summary>
    /// The jump from tag 101 to 115 is legal in protobuf, and a reader skips field numbers it does
    /// not know. The unused tags between them can only be reused if no stored data still carries
    /// them.
    /// </summary>
    [ProtoContract()]
    public class Response3001Pack
	{
        int _Ranking;
		[ProtoMember(101)]
		public int Ranking
		{
			get{ return _Ranking; }
			set{ _Ranking =value; }
		}
        /// <summary>
        /// The byte array is written as one length-delimited field. A null array is left off the
        /// wire, and reading such a message leaves the property null.
        /// </summary>
        byte[] _SoundBytes;
		[ProtoMember(115)]
		public byte[] SoundBytes
		{
			get{ return _SoundBytes; }
			set{ _SoundBytes =value; }
		}
        int _HighScoreId;
		[ProtoMember(116)]
		public int HighScoreId
		{
			get{ return _HighScoreId; }
			set{ _HighScoreId =value; }
		}
        float _SoundDuration;
		[ProtoMember(117)]
		public float SoundDuration
		{
			get{ return _SoundDuration; }
			set{ _SoundDuration =value; }
		}
    }

    /// <summary>
    /// Wraps a repeated field under tag 120. Each DanMuItem is written as a separate
    /// length-delimited entry with that tag, in list order.
    /// </summary>
    [ProtoContract()]
    public class DanMuItemList
	{
        List<DanMuItem> _DanMuItemList;
		[ProtoMember(120)]
		public List<DanMuItem> items
		{
			get{ return _DanMuItemList; }
			set{ _DanMuItemList =value; }
		}
        /// <summary>
        /// Creating the list here means code reading a message that carried no items sees an empty
        /// list and can iterate it without a null check.
        /// </summary>
        public DanMuItemList()
        {
            items = new List<DanMuItem>();
        }
    }

    [ProtoContract()]
    public class DanMuItem
	{
        /// <summary>
        /// The property uiDMID is backed by _MessageId. The names differ, but only tag 121 matters
        /// for serialization.
        /// </summary>
        int _MessageId;
		[ProtoMember(121)]
		public int uiDMID
		{
			get{ return _MessageId; }
			set{ _MessageId =value; }
		}
        int _ParentMessageId;
		[ProtoMember(122)]
		public int ParentMessageId
		{
			get{ return _ParentMessageId; }
			set{ _ParentMessageId =value; }
		}
        string _MessageContent;
		[ProtoMember(123)]
		public string Content
		{
			get{ return _MessageContent; }
			set{ _MessageContent =value; }
		}
        /// <summary>
        /// NativeName is backed by _UserName at tag 126, and tags 124 and 125 go unused in this
        /// class. A new member here must not reuse a tag that stored data may still hold.
        /// </summary>
        string _UserName;
		[ProtoMember(126)]
		public string NativeName
		{
			get{ return _UserName; }
			set{ _UserName =value; }
		}
        int _OrderId;
		[ProtoMember(127)]
		public int OrderId
		{
			get{ return _OrderId; }
			set{ _OrderId =value; }
		}
		// Members the client reads or writes.
		[ProtoMember(128)]
		public int msgRedHeadChar { get; set; }
		[ProtoMember(129)]
		public long createTimeStamp { get; set; }
		[ProtoMember(130)]
		public int graphStyle { get; set; }
    }

    /// <summary>
    /// Carries a list of DanMuStateItem under tag 120 along with timing and count values. The float
    /// members each take four fixed bytes on the wire.
    /// </summary>
    [ProtoContract()]
    public class Response3002Pack
	{
        List<DanMuStateItem> _DanMuStateItemList;
		[ProtoMember(120)]
		public List<DanMuStateItem> list
		{
			get{ return _DanMuStateItemList; }
			set{ _DanMuStateItemList =value; }
		}
        float _PublicInterval;
		[ProtoMember(121)]
		public float PublicInterval
		{
			get{ return _PublicInterval; }
			set{ _PublicInterval =value; }
		}
        int _DanMuId;
		[ProtoMember(122)]
		public int DanMuId
		{
			get{ return _DanMuId; }
			set{ _DanMuId =value; }
		}
        float _DanmuSpeed;
		[ProtoMember(123)]
		public float DanmuSpeed
		{
			get{ return _DanmuSpeed; }
			set{ _DanmuSpeed =value; }
		}
        /// <summary>
        /// This constructor gives list a starting value so a message without tag 120 entries still
        /// exposes an empty, non-null list.
        /// </summary>
        public Response3002Pack()
        {
            list = new List<DanMuStateItem>();
        }
		// Members the client reads or writes.
		[ProtoMember(124)]
		public float remainSecond { get; set; }
		[ProtoMember(125)]
		public int danMuGiftCount { get; set; }
		[ProtoMember(126)]
		public float stateInterval { get; set; }
    }

    [ProtoContract()]
    public class DanMuStateItem
	{
        int _MessageId;
		[ProtoMember(121)]
		public int MessageId
		{
			get{ return _MessageId; }
			set{ _MessageId =value; }
		}
        int _ParentMessageId;
		[ProtoMember(122)]
		public int ParentMessageId
		{
			get{ return _ParentMessageId; }
			set{ _ParentMessageId =value; }
		}
        int _Status;
		[ProtoMember(123)]
		public int Status
		{
			get{ return _Status; }
			set{ _Status =value; }
		}
        /// <summary>
        /// beginTime and EndTimeMills are both longs backed by fields with the Mills suffix. The
        /// code only stores them and applies no conversion or range check.
        /// </summary>
        long _BeginTimeMills;
		[ProtoMember(124)]
		public long beginTime
		{
			get{ return _BeginTimeMills; }
			set{ _BeginTimeMills =value; }
		}
        long _EndTimeMills;
		[ProtoMember(125)]
		public long EndTimeMills
		{
			get{ return _EndTimeMills; }
			set{ _EndTimeMills =value; }
		}
        int _OrderId;
		[ProtoMember(126)]
		public int OrderId
		{
			get{ return _OrderId; }
			set{ _OrderId =value; }
		}
        int _OsdState;
		[ProtoMember(127)]
		public int OsdState
		{
			get{ return _OsdState; }
			set{ _OsdState =value; }
		}
        string _UserName;
		[ProtoMember(128)]
		public string UserName
		{
			get{ return _UserName; }
			set{ _UserName =value; }
		}

		// Members the client reads or writes.
		[ProtoMember(129)]
		public long createtime { get; set; }
		[ProtoMember(130)]
		public int msgRedHeadChar { get; set; }
		[ProtoMember(131)]
		public string region { get; set; }
		[ProtoMember(132)]
		public int goldType { get; set; }
		[ProtoMember(133)]
		public int team { get; set; }
		[ProtoMember(134)]
		public int uid { get; set; }
		[ProtoMember(135)]
		public string strMessage { get; set; }
    }

    /// <summary>
    /// The only member is an int. Under protobuf-net's default handling, a zero value is not
    /// written, so such a message serializes to zero bytes and reads back as zero.
    /// </summary>
    [ProtoContract()]
    public class Response3003Pack
	{
        int _DanMuTimes;
		[ProtoMember(121)]
		public int DanMuTimes
		{
			get{ return _DanMuTimes; }
			set{ _DanMuTimes =value; }
		}

    }

    /// <summary>
    /// Money is a long and Coin is a float, so the two amounts use different wire encodings: a
    /// varint and a fixed four-byte value.
    /// </summary>
    [ProtoContract()]
    public class Response3004Pack
	{
        int _Popularity;
		[ProtoMember(121)]
		public int Popularity
		{
			get{ return _Popularity; }
			set{ _Popularity =value; }
		}
        int _GuardNum;
		[ProtoMember(122)]
		public int GuardNum
		{
			get{ return _GuardNum; }
			set{ _GuardNum =value; }
		}
        long _Money;
		[ProtoMember(123)]
		public long Money
		{
			get{ return _Money; }
			set{ _Money =value; }
		}
        float _Coin;
		[ProtoMember(124)]
		public float Coin
		{
			get{ return _Coin; }
			set{ _Coin =value; }
		}
		// Members the client reads or writes.
		[ProtoMember(125)]
		public string region { get; set; }
		[ProtoMember(126)]
		public long createtime { get; set; }
		[ProtoMember(127)]
		public int msgRedHeadChar { get; set; }
		[ProtoMember(128)]
		public float remainSecond { get; set; }
    }

    [ProtoContract()]
    public class Response3005Pack
	{
        int _MessageCount;
		[ProtoMember(121)]
		public int MessageCount
		{
			get{ return _MessageCount; }
			set{ _MessageCount =value; }
		}
		// Members the client reads or writes.
		[ProtoMember(122)]
		public int goldAmount { get; set; }
    }

    /// <summary>
    /// LotteryThreshold is an int here but a float in Response4002Pack. The two are separate
    /// contracts, and the serializer does not convert between them.
    /// </summary>
    [ProtoContract()]
    public class Response4001Pack
	{
        int _LotteryThreshold;
		[ProtoMember(101)]
		public int LotteryThreshold
		{
			get{ return _LotteryThreshold; }
			set{ _LotteryThreshold =value; }
		}
		// Members the client reads or writes.
		[ProtoMember(102)]
		public int activityId { get; set; }
    }

    /// <summary>
    /// The draw time appears under several tags and types, as DrawTime, DrawTimeMills, DrawTimeStr
    /// and DrawTimestamp. Each is set and read on its own, and nothing here keeps them consistent
    /// with one another.
    /// </summary>
    [ProtoContract()]
    public class Response4002Pack
	{
        int _GameLotteryId;
		[ProtoMember(101)]
		public int activityId
		{
			get{ return _GameLotteryId; }
			set{ _GameLotteryId =value; }
		}
        string _LotteryName;
		[ProtoMember(102)]
		public string m_activeName
		{
			get{ return _LotteryName; }
			set{ _LotteryName =value; }
		}
        long _DrawTime;
		[ProtoMember(108)]
		public long DrawTime
		{
			get{ return _DrawTime; }
			set{ _DrawTime =value; }
		}
        long _DrawTimeMills;
		[ProtoMember(109)]
		public long DrawTimeMills
		{
			get{ return _DrawTimeMills; }
			set{ _DrawTimeMills =value; }
		}
        string _DrawTimeStr;
		[ProtoMember(110)]
		public string DrawTimeStr
		{
			get{ return _DrawTimeStr; }
			set{ _DrawTimeStr =value; }
		}
        int _State;
		[ProtoMember(111)]
		public int m_activeStatus
		{
			get{ return _State; }
			set{ _State =value; }
		}
        float _LotteryThreshold;
		[ProtoMember(112)]
		public float LotteryThreshold
		{
			get{ return _LotteryThreshold; }
			set{ _LotteryThreshold =value; }
		}
        float _CurrAmounts;
		[ProtoMember(113)]
		public float CurrAmounts
		{
			get{ return _CurrAmounts; }
			set{ _CurrAmounts =value; }
		}
        string _ExpectDetail;
		[ProtoMember(114)]
		public string ExpectDetail
		{
			get{ return _ExpectDetail; }
			set{ _ExpectDetail =value; }
		}
        float _MaxMoney;
		[ProtoMember(115)]
		public float MaxMoney
		{
			get{ return _MaxMoney; }
			set{ _MaxMoney =value; }
		}
        int _Conttest;
		[ProtoMember(116)]
		public int Conttest
		{
			get{ return _Conttest; }
			set{ _Conttest =value; }
		}
        int _GurardNum;
		[ProtoMember(117)]
		public int GurardNum
		{
			get{ return _GurardNum; }
			set{ _GurardNum =value; }
		}
        /// <summary>
        /// The winners list uses tag 120, and each WinnerUserItem is written as a separate nested
        /// message entry.
        /// </summary>
        List<WinnerUserItem> _WinnerUserItemList;
		[ProtoMember(120)]
		public List<WinnerUserItem> m_winners
		{
			get{ return _WinnerUserItemList; }
			set{ _WinnerUserItemList =value; }
		}
        int _GuardBegin;
		[ProtoMember(121)]
		public int GuardBegin
		{
			get{ return _GuardBegin; }
			set{ _GuardBegin =value; }
		}
        int _GuardEnd;
		[ProtoMember(122)]
		public int GuardEnd
		{
			get{ return _GuardEnd; }
			set{ _GuardEnd =value; }
		}
        int _DrawTimestamp;
		[ProtoMember(123)]
		public int DrawTimestamp
		{
			get{ return _DrawTimestamp; }
			set{ _DrawTimestamp =value; }
		}
        string _WeChatQrCode;
		[ProtoMember(130)]
		public string WeChatQrCode
		{
			get{ return _WeChatQrCode; }
			set{ _WeChatQrCode =value; }
		}
        string _WxID;
		[ProtoMember(131)]
		public string WxID
		{
			get{ return _WxID; }
			set{ _WxID =value; }
		}
        /// <summary>
        /// m_winners starts as an empty list so callers can add winners or count them without
        /// checking for null.
        /// </summary>
        public Response4002Pack()
        {
            m_winners = new List<WinnerUserItem>();
        }
		// Members the client reads or writes.
		[ProtoMember(132)]
		public long m_nStartTime { get; set; }
		[ProtoMember(133)]
		public long m_nEndTime { get; set; }
		[ProtoMember(134)]
		public string m_activeDesc { get; set; }
		[ProtoMember(135)]
		public string m_prize { get; set; }
		[ProtoMember(136)]
		public string m_giftCode { get; set; }
		[ProtoMember(137)]
		public int m_nGiftType { get; set; }
		[ProtoMember(138)]
		public int m_nGiftNum { get; set; }
		[ProtoMember(139)]
		public int m_nOpenLevel { get; set; }
		[ProtoMember(140)]
		public int m_nOpenVip { get; set; }
		[ProtoMember(141)]
		public float m_fCostMoneyVal { get; set; }
		[ProtoMember(142)]
		public int m_nCostMoneyType { get; set; }
		[ProtoMember(143)]
		public int m_nMaxRank { get; set; }
		[ProtoMember(144)]
		public int m_nWinnerCount { get; set; }
    }

    /// <summary>
    /// Carries both the [Serializable] attribute and the protobuf contract, so .NET serializers
    /// that use that attribute can handle it as well as protobuf-net.
    /// </summary>
    [Serializable()]
    [ProtoContract()]
    public class WinnerUserItem
	{
        int _Amount;
		[ProtoMember(121)]
		public int Amount
		{
			get{ return _Amount; }
			set{ _Amount =value; }
		}
        float _Money;
		[ProtoMember(122)]
		public float Money
		{
			get{ return _Money; }
			set{ _Money =value; }
		}
        /// <summary>
        /// A bool is encoded as a varint holding 0 or 1.
        /// </summary>
        bool _IsSelf;
		[ProtoMember(123)]
		public bool IsSelf
		{
			get{ return _IsSelf; }
			set{ _IsSelf =value; }
		}
        string _UserName;
		[ProtoMember(124)]
		public string m_strPlayerName
		{
			get{ return _UserName; }
			set{ _UserName =value; }
		}
		// Members the client reads or writes.
		[ProtoMember(125)]
		public int m_nRankNum { get; set; }
		[ProtoMember(126)]
		public int m_nVip { get; set; }
		[ProtoMember(127)]
		public bool m_bIsTakePrize { get; set; }
    }

    /// <summary>
    /// State and errorCode are plain ints, and nothing in this class limits their range or gives
    /// their values any meaning.
    /// </summary>
    [ProtoContract()]
    public class Response4003Pack
	{
        int _State;
		[ProtoMember(101)]
		public int State
		{
			get{ return _State; }
			set{ _State =value; }
		}
		// Members the client reads or writes.
		[ProtoMember(102)]
		public int errorCode { get; set; }
    }


}
