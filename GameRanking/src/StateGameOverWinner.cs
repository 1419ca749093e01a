/*
 * Game-over state after a win. Entering it only logs a message, and HandleTryAgain asks the owning
 * Main to switch to nextState, which defaults to GamePlay.
 */
using UnityEngine;

[System.Serializable]
public class StateGameOverWinner : FSMState<Main, Main.States>
{
    public Main.States nextState = Main.States.GamePlay;

    public override Main.States StateID
    {
        get
        {
            return Main.States.GameOverWinner;
        }
    }

    public override void Enter()
    {
        Debug.Log("VICTORY!");
    }

    public override void Execute()
    {
    }

    public override void Exit()
    {
    }

    void HandleTryAgain()
    {
        entity.ChangeState(nextState);
    }
}
