/*
 * Action 1 sends no parameters, reads nothing from the reply, and always returns null as its
 * response data.
 */
using UnityEngine;

public class Action1 : BaseAction {
    public Action1()
        : base(1)
    {
    }

    protected override void SendParameter(NetWriter writer, ActionParam parameter)
    {
    }

    protected override void DecodePackage(NetReader reader)
    {
    }

    public override ActionResult GetResponseData()
    {
        return null;
    }
}
