/*
 * Extends NetPackage with three plain stored values, an int length, a bool first and a DateTime t,
 * none checked or derived.
 */
using System;
using UnityEngine;

public class SocketPackage : NetPackage
{
    private int _length;

    public int length
    {
        get { return _length; }
        set { _length = value; }
    }

    bool _first;
    public bool first
    {
        get { return _first; }
        set { _first = value;}
    }

    DateTime _t;
    public DateTime t
    {
        get { return _t; }
        set { _t = value; }
    }

    /// <summary>
    /// Leaves all three at their defaults: zero, false and DateTime.MinValue.
    /// </summary>
    public SocketPackage()
    {

    }
};
