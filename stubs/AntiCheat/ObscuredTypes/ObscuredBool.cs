// Stand-in for the Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool), written from
// the game's callers: a bool kept as a number XOR-masked with the key it was stored under, plus a
// plain honeypot copy; a read whose two copies disagree is reported to ObscuredCheatingDetector.
using System;
using CodeStage.AntiCheat.Detectors;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredBool
    {
        static byte cryptoKey = 215;

        byte currentCryptoKey;
        int hiddenValue;
        bool fakeValue;

        ObscuredBool(bool value)
        {
            currentCryptoKey = cryptoKey;
            hiddenValue = (value ? 1 : 0) ^ cryptoKey;
            fakeValue = value;
        }

        bool Value
        {
            get
            {
                bool value = (hiddenValue ^ currentCryptoKey) != 0;
                if (value != fakeValue) ObscuredCheatingDetector.OnMismatch();
                return value;
            }
        }

        public static implicit operator ObscuredBool(bool value) { return new ObscuredBool(value); }
        public static implicit operator bool(ObscuredBool value) { return value.Value; }

        public override string ToString() { return Value.ToString(); }
        public override bool Equals(object obj) { return obj is ObscuredBool o && Value == o.Value; }
        public override int GetHashCode() { return Value.GetHashCode(); }
    }
}
