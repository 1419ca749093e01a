// Stand-in for the Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes.ObscuredByte), written from the
// game's callers: a byte kept XOR-masked with the key it was stored under, plus a plain honeypot copy;
// a read whose two copies disagree is reported to ObscuredCheatingDetector.
using System;
using CodeStage.AntiCheat.Detectors;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredByte
    {
        static byte cryptoKey = 105;

        byte currentCryptoKey;
        byte hiddenValue;
        byte fakeValue;

        ObscuredByte(byte value)
        {
            currentCryptoKey = cryptoKey;
            hiddenValue = (byte)(value ^ cryptoKey);
            fakeValue = value;
        }

        byte Value
        {
            get
            {
                byte value = (byte)(hiddenValue ^ currentCryptoKey);
                if (value != fakeValue) ObscuredCheatingDetector.OnMismatch();
                return value;
            }
        }

        public static implicit operator ObscuredByte(byte value) { return new ObscuredByte(value); }

        public override string ToString() { return Value.ToString(); }
        public override bool Equals(object obj) { return obj is ObscuredByte o && Value == o.Value; }
        public override int GetHashCode() { return Value.GetHashCode(); }
    }
}
