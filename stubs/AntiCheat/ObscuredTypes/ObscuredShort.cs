// Stand-in for the Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes.ObscuredShort), written from the
// game's callers: a short kept XOR-masked with the key it was stored under, plus a plain honeypot copy;
// a read whose two copies disagree is reported to ObscuredCheatingDetector.
using System;
using CodeStage.AntiCheat.Detectors;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredShort
    {
        static short cryptoKey = 214;

        short currentCryptoKey;
        short hiddenValue;
        short fakeValue;

        ObscuredShort(short value)
        {
            currentCryptoKey = cryptoKey;
            hiddenValue = (short)(value ^ cryptoKey);
            fakeValue = value;
        }

        short Value
        {
            get
            {
                short value = (short)(hiddenValue ^ currentCryptoKey);
                if (value != fakeValue) ObscuredCheatingDetector.OnMismatch();
                return value;
            }
        }

        public static implicit operator ObscuredShort(short value) { return new ObscuredShort(value); }

        public override string ToString() { return Value.ToString(); }
        public override bool Equals(object obj) { return obj is ObscuredShort o && Value == o.Value; }
        public override int GetHashCode() { return Value.GetHashCode(); }
    }
}
