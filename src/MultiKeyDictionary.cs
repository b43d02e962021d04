/*
 * Maps two keys to one value by nesting a dictionary per first key; reading the indexer creates an
 * empty inner dictionary for a missing key.
 */
using System.Collections.Generic;

//Multi Key Dictionary
public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    public MultiKeyDictionary()
    { }
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if (!ContainsKey(key))
            {
                Add(key, new Dictionary<T2, T3>());
            }

            Dictionary<T2, T3> value;
            TryGetValue(key, out value);
            return value;
        }
    }

    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> value;

        TryGetValue(key1, out value);

        // A missing first key leaves value null, so this returns false without adding an entry,
        // unlike the indexer.
        return value != null && value.ContainsKey(key2);
    }
}
