/*
 * Base class for protobuf-bodied actions. On send it calls SetTVCode so the subclass can fill
 * fields, serializes the request entity, and compresses it when ZipFlag is 1. On receive it
 * deserializes the buffer into ResponeType when the status code is 0. isCustom carries the send
 * mode over to DecodePackage, so a decode depends on the mode of this instance's last send.
 */
using SelmeTro.Framework.Common.Serialization;
using System;

public abstract class ActionTemplate<RequestType, ResponeType> : BaseAction
{
    private ResponeType _responseData;
    private bool isCustom;

    public ActionTemplate(ActionType actionId)
        : base((int)actionId)
    {
        isCustom = true;
    }

    public abstract void SetTVCode(ActionParam param);

    protected override void SendParameter(NetWriter writer, ActionParam parameter)
    {
        if (parameter.useCustom)
        {
            isCustom = true;
            SetTVCode(parameter);
            // SetTVCode has already modified this entity in place. The cast throws if the entity
            // is not a RequestType.
            var entityObj = (RequestType)parameter.GetValue();
            var bytes = ProtoBufUtils.Serialize(entityObj, true);
            if (ZipFlag == 1)
            {
                bytes = LZPSS.compress(bytes, 1);
            }
            writer.SetBodyData(bytes);
        }
        else
        {
            isCustom = false;
            parameter.Foreach((i, j) =>
            {
                // Dictionary mode writes each value as a string. A null value throws here.
                writer.writeString(i, j.ToString());
                return true;
            }
                );
        }
    }

    protected override void DecodePackage(NetReader reader)
    {
        // A nonzero status skips decoding, so _responseData keeps its previous value, which is
        // default on a fresh instance.
        if (reader.StatusCode == 0)
        {
            if (isCustom)
            {
                _responseData = ProtoBufUtils.Deserialize<ResponeType>(reader.Buffer);
            }
            else
            {
                throw new Exception("DecodePackage, not supported!");
            }
        }
    }

    public override ActionResult GetResponseData()
    {
        return new ActionResult(_responseData);
    }
}
