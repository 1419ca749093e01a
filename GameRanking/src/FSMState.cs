using System;
using UnityEngine;

public class FSMState<T, U>
{
    /// <summary>
    /// Subclasses must override this, because the base getter always throws.
    /// </summary>
    public virtual U StateID
    {
        get
        {
            throw new ArgumentException("State ID not spicified in child class");
        }
    }

    protected T entity;

    public FSMState() { }

    /// <summary>
    ///  called when objects are to be bind with state id.
    /// </summary>
    public void RegisterState(T owner)
    {
        // Enter, Execute and Exit use entity, so this must run before the state is used.
        entity = owner;
    }

    public virtual void Enter() { }

    public virtual void Execute() { }

    public virtual void Exit() { }
}
