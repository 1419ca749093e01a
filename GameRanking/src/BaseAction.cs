/*
 * Builds the protobuf message head for each BaseAction. It takes the error code and player count
 * from the action, and the session and user ids from NetWriter. It folds the compression flag into
 * the error code and clears the body.
 */
using UnityEngine;
using SelmeTro.Framework.Common.Serialization;
using GameRanking.Pack;


public abstract class BaseAction : GameAction
{
    protected BaseAction(int actionId)
        : base(actionId)
    {
    }

    protected override void SetActionHead(NetWriter writer)
    {
        MessagePack head = new MessagePack
        {
            ErrorCode = Head.ErrorCode,
            PlayerCount = PlayerCount,
            uiSessionID = NetWriter.getSessionID(),
            uiUserID = (int)NetWriter.getUseID(),
        };
        if (ZipFlag != 0)
        {
            // Shift binds tighter than |, so a ZipFlag of 1 sets bit 30. For example, 5 becomes
            // 0x40000005, and CustomHeadFormater reads that bit back.
            head.ErrorCode = head.ErrorCode | ZipFlag << 30;
        }
        var headBuffer= ProtoBufUtils.Serialize(head, true);
        writer.SetHeadBuffer(headBuffer);
        writer.SetBodyData(null);
    }
}
