/*
 * Lets code trigger the button's own click handling without a real click.
 */
using UnityEngine;

public class UIBtnExt : UIButton
{
    public void SendClickEvent()
    {
        OnClick();
    }

}
