/*
 * Re-enables the grid before each reposition, then runs the base layout.
 */
using UnityEngine;

public class UIGridExt : UIGrid
{

    public override void Reposition()
    {
        enabled = true;
        base.Reposition();
    }

}
