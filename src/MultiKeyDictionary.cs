using System.Collections.Generic;


/// <summary>
/// Two key dictionary.
/// </summary>
public class MultiKeyDictionary<T1, T2, T3> :
 Dictionary<T1, Dictionary<T2, T3>>
{
    /// <summary>
    /// Indexator for this dictionary.
    /// </summary>
    public new Dictionary<T2, T3> this [T1 key]
    {
        get{
            // Reading a missing first key creates and stores an empty inner dictionary. This means
            // the indexer never returns null, but it does grow the outer dictionary.
            if (!ContainsKey (key) )
                this.Add(key, new Dictionary<T2, T3> () );
            Dictionary<T2, T3> result;
            TryGetValue (key, out result );
            return result;
        }
    }

    /// <summary>
    /// Contains the specified key1 and key2.
    /// </summary>
    /// <returns><c>true</c>, if key1 and key2 already 
    /// added to the dictionary. Otherwise <c>false</c>.</returns>
    /// <param name="key1">Key1.</param>
    /// <param name="key2">Key2.</param>
    public bool ContainsKey (T1 key1, T2 key2)
    {
        // Unlike the indexer, this check never adds a key.
        Dictionary<T2, T3> second;
        TryGetValue (key1, out second );
        if (second == null)
            return false;
        return second.ContainsKey (key2 );
    }
}
