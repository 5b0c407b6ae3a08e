// Small working replacement for the anti-cheat ObscuredInt: the value stays masked with a key in memory and in the save.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        public int currentCryptoKey, hiddenValue;

        ObscuredInt(int value)
        {
            currentCryptoKey = System.Random.Shared.Next();
            hiddenValue = value ^ currentCryptoKey;
        }
        public static implicit operator ObscuredInt(int value) => new(value);
        public static implicit operator int(ObscuredInt o) => o.hiddenValue ^ o.currentCryptoKey;
        public override string ToString() => ((int)this).ToString();
    }
}
