/*
 * Carries an action's arguments in one of two modes. The parameterless constructor gives a
 * case-insensitive name/value dictionary. The entity constructor stores one object and sets
 * useCustom. ActionTemplate checks useCustom to decide whether to serialize the entity or write
 * each dictionary pair as a string.
 */
using System.Collections.Generic;
using System;
using System.Linq;

public class ActionParam
{
    private Dictionary<string, object> _dict;
    private object entityObj;
    private bool _useCustom;

    public ActionParam()
    {
        // Keys match under the current culture, ignoring case, so "Id" and "ID" refer to the same
        // entry.
        _dict = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
    }

    public ActionParam(object entityObj)
    {
        // In entity mode _dict stays null. Indexer writes are then ignored, reads return null,
        // ToArray is empty, and Foreach does nothing.
        this.entityObj = entityObj;
        useCustom = true;
    }

    public bool useCustom
    {
        get { return _useCustom; }
        private set { _useCustom = value; }
    }

    public KeyValuePair<string, object>[] ToArray()
    {
        KeyValuePair<string, object>[] copyArray;
        if (_dict != null)
        {
            copyArray = _dict.ToArray();
        }
        else
        {
            copyArray = new KeyValuePair<string, object>[0];
        }
        return copyArray;
    }

    /// <summary>
    /// Enumeration stops at the first pair for which func returns false.
    /// </summary>
    public void Foreach(Func<string, object, bool> func)
    {
        if (_dict == null)
        {
            return;
        }

        foreach (var keyValue in _dict)
        {
            if (!func(keyValue.Key, keyValue.Value))
            {
                break;
            }
        }
    }
    public T Get<T>(string key)
    {
        // A missing key reads as null, so the unboxing cast throws when T is a value type.
        return (T)this[key];
    }

    public object this[string name]
    {
        get
        {
            object val;
            if (_dict != null && _dict.ContainsKey(name))
            {
                val = _dict[name];
            }
            else
            {
                val = null;
            }
            return val;
        }
        set
        {
            if (_dict != null)
            {
                _dict[name] = value;
            }
        }
    }
    /// <summary>
    /// Replaces the entity but leaves useCustom unchanged, so an instance built as a dictionary
    /// still sends its dictionary.
    /// </summary>
    public void SetValue<T>(T dto) where T : new()
    {
        entityObj = dto;
    }
    public T GetValue<T>() where T : new()
    {
        return (T)entityObj;
    }
    public object GetValue()
    {
        return entityObj;
    }
}
