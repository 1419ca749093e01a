/*
 * Creates a GameAction from a numeric id. The id is formatted into a type name such as
 * "Action5001", and that name is resolved by reflection. The resolved type is cached in a static
 * table and then instantiated through its parameterless constructor. Any exception is logged, and
 * the method then returns null.
 */
using UnityEngine;
using System.Collections;
using System;

public abstract class ActionFactory
{
    protected ActionFactory()
    {
    }

    static Hashtable actionTypes = new Hashtable();
    static string providerFormate = "Action{0}";
    public static GameAction Create(object actionId)
    {
        // The cast sits outside the try block, so a non-int argument throws to the caller instead
        // of being logged.
        return Create((int)actionId);
    }

    public static GameAction Create(int actionId)
    {
        GameAction actionObj = null;
        try
        {
            string typeName = string.Format(providerFormate, actionId);
            // The cache is read before the lock is taken. A name that failed to resolve is cached
            // as null, so it is looked up again on every call.
            var type = (Type)actionTypes[typeName];
            lock (actionTypes)
            {
                if (type == null)
                {
                    type = Type.GetType(typeName);
                    actionTypes[typeName] = type;
                }
            }
            if (type != null)
            {
                actionObj = Activator.CreateInstance(type) as GameAction;
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("GameAction create error:" + ex);
        }
        return actionObj;
    }
}
