// Stand-in for the Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes.ObscuredString), written from
// the game's callers: a string whose characters are kept XOR-masked with the key they were stored
// under, plus a plain honeypot copy; a read whose two copies disagree is reported to
// ObscuredCheatingDetector. Like string it is a reference type: null converts to null.
using System;
using CodeStage.AntiCheat.Detectors;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public sealed class ObscuredString
    {
        static char cryptoKey = '\u2b41';

        char currentCryptoKey;
        char[] hiddenValue;
        string fakeValue;

        ObscuredString(string value)
        {
            currentCryptoKey = cryptoKey;
            hiddenValue = Mask(value.ToCharArray(), cryptoKey);
            fakeValue = value;
        }

        static char[] Mask(char[] chars, char key)
        {
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ key);
            return chars;
        }

        string Value
        {
            get
            {
                string value = new string(Mask((char[])hiddenValue.Clone(), currentCryptoKey));
                if (value != fakeValue) ObscuredCheatingDetector.OnMismatch();
                return value;
            }
        }

        public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }

        public override string ToString() { return Value; }
        public override bool Equals(object obj) { return obj is ObscuredString o && Value == o.Value; }
        public override int GetHashCode() { return Value.GetHashCode(); }
    }
}
