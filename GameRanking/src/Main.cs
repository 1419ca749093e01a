/*
 * Runs a small state machine from Unity's lifecycle. Awake registers the three state objects with
 * this owner, Start enters Init, and Update calls the current state's Execute each frame.
 * ChangeState always exits the old state before picking and entering the new one. The delayed
 * overload makes the same switch later through a coroutine.
 */
using System.Collections;
using UnityEngine;

// Owner of the game-state machine that StateInit, StateGameOverWinner and StateGameOverLoser run in.
public class Main : MonoBehaviour
{
    public enum States
    {
        Init,
        GamePlay,
        GameOverWinner,
        GameOverLoser,
    }

    public StateInit stateInit = new StateInit();
    public StateGameOverWinner stateGameOverWinner = new StateGameOverWinner();
    public StateGameOverLoser stateGameOverLoser = new StateGameOverLoser();

    /// <summary>
    /// Null before Start and while in GamePlay, so Update and the next ChangeState skip it.
    /// </summary>
    FSMState<Main, States> _current;

    void Awake()
    {
        // Unity runs Awake before Start on the same object, so every state is registered before
        // the first ChangeState.
        stateInit.RegisterState(this);
        stateGameOverWinner.RegisterState(this);
        stateGameOverLoser.RegisterState(this);
    }

    void Start()
    {
        ChangeState(States.Init);
    }

    void Update()
    {
        if (_current != null)
            _current.Execute();
    }

    // The player aims and fires only while enabled.
    public void EnablePlayer(bool enable)
    {
        MainLogic.instance.NormalRunning = enable;
    }

    public void ChangeState(States state)
    {
        if (_current != null)
            _current.Exit();
        _current = GetState(state);
        // GamePlay has no state object: play itself runs elsewhere, with the player enabled.
        if (_current != null)
            _current.Enter();
        else if (state == States.GamePlay)
            EnablePlayer(true);
    }

    /// <summary>
    /// The switch waits delay seconds of scaled time; each call starts its own coroutine, so two
    /// pending delays both switch in turn.
    /// </summary>
    public void ChangeState(States state, float delay)
    {
        StartCoroutine(ChangeStateLater(state, delay));
    }

    IEnumerator ChangeStateLater(States state, float delay)
    {
        yield return new WaitForSeconds(delay);
        ChangeState(state);
    }

    FSMState<Main, States> GetState(States state)
    {
        switch (state)
        {
            case States.Init: return stateInit;
            case States.GameOverWinner: return stateGameOverWinner;
            case States.GameOverLoser: return stateGameOverLoser;
        }
        // GamePlay gets no state object, and ChangeState treats that null as the cue to enable the
        // player.
        return null;
    }
}
