// Stand-in for the Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat), written from
// the game's callers: a float whose bits are kept XOR-masked with the key they were stored under, plus
// a plain honeypot copy; a read whose two copies disagree is reported to ObscuredCheatingDetector.
using System;
using CodeStage.AntiCheat.Detectors;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredFloat
    {
        static int cryptoKey = 230887;

        int currentCryptoKey;
        int hiddenValue;
        float fakeValue;

        ObscuredFloat(float value)
        {
            currentCryptoKey = cryptoKey;
            hiddenValue = BitConverter.SingleToInt32Bits(value) ^ cryptoKey;
            fakeValue = value;
        }

        float Value
        {
            get
            {
                int bits = hiddenValue ^ currentCryptoKey;
                if (bits != BitConverter.SingleToInt32Bits(fakeValue)) ObscuredCheatingDetector.OnMismatch();
                return BitConverter.Int32BitsToSingle(bits);
            }
        }

        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        public static implicit operator float(ObscuredFloat value) { return value.Value; }

        public override string ToString() { return Value.ToString(); }
        public string ToString(string format) { return Value.ToString(format); }
        public override bool Equals(object obj) { return obj is ObscuredFloat o && Value.Equals(o.Value); }
        public override int GetHashCode() { return Value.GetHashCode(); }
    }
}
