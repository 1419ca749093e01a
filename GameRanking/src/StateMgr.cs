/// <summary>
/// Holds one current state: ChangeState calls OnExit on the old state, then OnInit on the new one,
/// skipping either when it is null.
/// </summary>
public class StateMgr
{
    public IState CurrentState { get; private set; }
    public void ChangeState(IState state)
    {
        if (CurrentState != null)
        {
            CurrentState.OnExit();
        }

        CurrentState = state;

        if (CurrentState != null)
        {
            CurrentState.OnInit();
        }
    }

    private ScriptInstanceState CreateScriptState(string scriptName)
    {
        return new ScriptInstanceState(scriptName) { Owner = this };
    }
}
