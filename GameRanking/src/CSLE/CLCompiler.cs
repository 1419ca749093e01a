/*
 * Defines MethodCache, which holds a reflected method and two flags, and CLType, which wraps
 * either a System.Type or a script SType. CLType objects are built only through the implicit
 * conversions, which check a static dictionary for that kind of type first, so each distinct type
 * maps to one shared wrapper. Converting back gives the stored type or null. Name, Namespace and
 * ToString read the system type when it is set, and otherwise the script type.
 */
#pragma warning disable CS0162

using UnityEngine;
using System.Collections.Generic;
using System;

namespace CSLE
{
    /// <summary>
    /// 预置方法调用缓存
    /// </summary>
    public class MethodCache
    {
        public System.Reflection.MethodInfo methodInfo;

        public bool cacheFailed = false;
        public bool isSlow = false;
    }

    /// <summary>
    /// 类型
    /// </summary>
    public class CLType
    {
        /// <summary>
        /// Exactly one of these two fields is set, by whichever private constructor built the
        /// wrapper.
        /// </summary>
        private System.Type sysType;

        private CSLE.SType scriptType;

        private  CLType(System.Type type) { sysType = type; }
        private  CLType(CSLE.SType stype) { scriptType = stype; }

        /// <summary>
        /// Keyed by the wrapped type, so converting the same type again returns the same CLType
        /// object instead of a new one.
        /// </summary>
        static Dictionary<System.Type, CLType> typeCache = new Dictionary<System.Type, CLType>();
        static Dictionary<SType, CLType> scriptTypeCache = new Dictionary<SType, CLType>();

        public override string ToString()
        {
            // The system type wins when set; a script-type wrapper falls through to the SType.
            if (sysType != null)
                return sysType.ToString();

            return scriptType.ToString();
        }


        /// <summary>
        /// 类型名字.
        /// </summary>
        public string Name
        {
            get
            {
               

                if (sysType != null)
                    return sysType.Name;

                return scriptType.Name;
            }

           
        }


        /// <summary>
        /// 命名空间.
        /// </summary>
        public string Namespace
        {
            get
            {


                if (sysType != null)
                    return sysType.Namespace;

                return scriptType.Namespace;
            }


        }


        public static implicit operator System.Type(CLType value)
        {
            // A null wrapper gives null, and a wrapper of the other kind also gives null because
            // its sysType field was never set.
            if (value == null) return null;
            return value.sysType;
        }

        public static implicit operator CSLE.SType(CLType value)
        {
            if (value == null) return null;

            return value.scriptType;
        }

        public static implicit operator CLType(System.Type type)
        {
            // Example: converting typeof(int) the first time builds and stores a wrapper, and the
            // second time returns that stored object.
            if (typeCache.ContainsKey(type))
            {
                return typeCache[type];
            }
            var result = new CLType(type);

            typeCache[type] = result;
            return result;
        }
        public static implicit operator CLType(CSLE.SType stype)
        {
            // Same lookup-then-store path as the System.Type conversion, but using the separate
            // script-type cache.
            if (scriptTypeCache.ContainsKey(stype))
            {
                return scriptTypeCache[stype];
            }
            var result = new CLType(stype);

            scriptTypeCache[stype] = result;
            return result;
        }
    }

}
