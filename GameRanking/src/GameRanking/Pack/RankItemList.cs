/*
 * Declares four RankItem lists as a protobuf-net contract under tags 120 to 123. Response2002Pack
 * uses the same tags and element type for RankList1 to RankList4, so either message's bytes fill
 * the other's first four lists.
 */
using System.Collections.Generic;
using ProtoBuf;
using GameRanking.Pack;

namespace GameRanking.Pack
{
    [ProtoContract]
    public class RankItemList
    {
        /// <summary>
        /// Starts every list empty, not null. A list with no items writes nothing on the wire, so
        /// after a round trip readers still get an empty list.
        /// </summary>
        public RankItemList()
        {
            fishList = new List<RankItem>();
            fishRedList = new List<RankItem>();
            fishGoldList = new List<RankItem>();
            fishSkillList = new List<RankItem>();
        }

        private List<RankItem> _l1;
        [ProtoMember(120)]
        public List<RankItem> fishList
        {
            get { return _l1; }
            set { _l1 = value; }
        }

        private List<RankItem> _l2;
        [ProtoMember(121)]
        public List<RankItem> fishRedList
        {
            get { return _l2; }
            set { _l2 = value; }
        }

        private List<RankItem> _l3;
        [ProtoMember(122)]
        public List<RankItem> fishGoldList
        {
            get { return _l3; }
            set { _l3 = value; }
        }

        private List<RankItem> _l4;
        [ProtoMember(123)]
        public List<RankItem> fishSkillList
        {
            get { return _l4; }
            set { _l4 = value; }
        }
    }
}
