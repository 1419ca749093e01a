// Stand-in for the Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt), written from the
// game's callers: an int kept XOR-masked with the key it was stored under, plus a plain honeypot copy;
// a read whose two copies disagree is reported to ObscuredCheatingDetector.
using System;
using CodeStage.AntiCheat.Detectors;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt
    {
        static int cryptoKey = 444444;

        int currentCryptoKey;
        int hiddenValue;
        int fakeValue;

        ObscuredInt(int value)
        {
            currentCryptoKey = cryptoKey;
            hiddenValue = value ^ cryptoKey;
            fakeValue = value;
        }

        int Value
        {
            get
            {
                int value = hiddenValue ^ currentCryptoKey;
                if (value != fakeValue) ObscuredCheatingDetector.OnMismatch();
                return value;
            }
        }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.Value; }

        public override string ToString() { return Value.ToString(); }
        public override bool Equals(object obj) { return obj is ObscuredInt o && Value == o.Value; }
        public override int GetHashCode() { return Value.GetHashCode(); }
    }
}
