/*
 * Splits a received packet into a 4-byte length prefix, that many bytes of protobuf ResponsePack
 * head, and a body made of the remaining bytes. Head fields are copied into a PackageHead. The
 * error code's top bits carry the compression flag, and a flag of 1 decompresses the body with
 * LZPSS. The method returns false when the buffer is too short or the length is out of range.
 */
using SelmeTro.Framework.Common.Serialization;
using System;
using GameRanking.Pack;

public class CustomHeadFormater : IHeadFormater
{
    public CustomHeadFormater()
    {
    }

    public bool TryParse(byte[] buffer, out PackageHead head, out byte[] body)
    {
        body = null;
        head = null;
        int offset = 0;
		if (buffer == null || buffer.Length < sizeof(int))
		{
			return false;
		}

        int headLen = GetInt(buffer, ref offset);
        // Checking against the remaining byte count, rather than offset + headLen, avoids int
        // overflow when the length is huge.
        if (headLen < 0 || headLen > buffer.Length - offset)
        {
            return false;
        }
        byte[] headBuffer = new byte[headLen];
        Buffer.BlockCopy(buffer, offset, headBuffer, 0, headBuffer.Length);
        offset += headLen;
        var message = ProtoBufUtils.Deserialize<ResponsePack>(headBuffer);
        head = new PackageHead();
        head.CMD = message.CMD;
        head.ErrorCode = message.ErrorCode;
        head.CurrentPlayers = message.CurrentPlayers;
        head.AllPlayers = message.AllPlayers;
        head.Type = message.bodyType;
        // The right shift is arithmetic. Bit 30 alone gives 1, while a code with bit 31 set gives
        // a negative flag and skips decompression.
        int zipFlag = head.ErrorCode >> 30;
        // 16777215 is 0xFFFFFF, so this keeps the low 24 bits: 0x40000005 becomes 5.
        head.ErrorCode = head.ErrorCode & 16777215;

        int bodyLen = buffer.Length - offset;
        if (bodyLen > 0)
        {
            body = new byte[bodyLen];
            Buffer.BlockCopy(buffer, offset, body, 0, body.Length);
            if (zipFlag == 1)
            {
                body = LZPSS.decompress(body);
            }
        }
        else
        {
            // On success, a packet with no body bytes yields an empty array, not null.
            body = new byte[0];
        }
        return true;
    }

    private int GetInt(byte[] buffer, ref int offset)
    {
        // BitConverter reads the value in the machine's native byte order.
        int result = BitConverter.ToInt32(buffer, offset);
        offset += 4;
        return result;
    }
}
