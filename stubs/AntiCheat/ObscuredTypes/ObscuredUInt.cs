// Stand-in for the Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes.ObscuredUInt), written from the
// game's callers: a uint kept XOR-masked with the key it was stored under, plus a plain honeypot copy;
// a read whose two copies disagree is reported to ObscuredCheatingDetector.
using System;
using CodeStage.AntiCheat.Detectors;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredUInt
    {
        static uint cryptoKey = 240513u;

        uint currentCryptoKey;
        uint hiddenValue;
        uint fakeValue;

        ObscuredUInt(uint value)
        {
            currentCryptoKey = cryptoKey;
            hiddenValue = (uint)(value ^ cryptoKey);
            fakeValue = value;
        }

        uint Value
        {
            get
            {
                uint value = (uint)(hiddenValue ^ currentCryptoKey);
                if (value != fakeValue) ObscuredCheatingDetector.OnMismatch();
                return value;
            }
        }

        public static implicit operator ObscuredUInt(uint value) { return new ObscuredUInt(value); }
        public static implicit operator uint(ObscuredUInt value) { return value.Value; }

        public override string ToString() { return Value.ToString(); }
        public override bool Equals(object obj) { return obj is ObscuredUInt o && Value == o.Value; }
        public override int GetHashCode() { return Value.GetHashCode(); }
    }
}
