/*
 * An immutable key and value whose ToString shows the key, so list controls display the name while
 * code reads the value.
 */
namespace DordeNia.Core
{
    public sealed class ValuePair<TKey, TValue>
    {
        public ValuePair(TKey key, TValue value)
        {
            this.Key = key;
            this.Value = value;
        }

        public TKey Key { get; private set; }

        public TValue Value { get; private set; }

        public override string ToString()
        {
            return this.Key.ToString();
        }
    }
}
