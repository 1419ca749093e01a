/*
 * Start-up state. On entry it disables the player and asks Main to switch to nextState after delay
 * seconds.
 */
using UnityEngine;

[System.Serializable]
public class StateInit : FSMState<Main, Main.States>
{
    public Main.States nextState = Main.States.GamePlay;
    public float delay = 1.0f;

    public override Main.States StateID
    {
        get
        {
            return Main.States.Init;
        }
    }

    public override void Enter()
    {
        Debug.Log(string.Format("Game will start in {0} seconds", delay));
        entity.EnablePlayer(false);
        // entity must already be bound through RegisterState, or this call throws.
        entity.ChangeState(nextState, delay);
    }

    public override void Execute()
    {

    }

    public override void Exit()
    {

    }
}
