/*
 * Keeps values in a list in insertion order and maps each unique key to its list index, so a value
 * can be read either by key or by position.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 存储键值对，并且可以按照索引存取.key的值不可以重复
/// key->index
/// index->value
/// </summary>
/// <typeparam name="Tkey">键值</typeparam>
/// <typeparam name="Tvalue">值</typeparam>
public class IndexedMap<Tkey, Tvalue>
{
    private Dictionary<Tkey, int> _map = new Dictionary<Tkey, int>();
    private readonly List<Tvalue> _list = new List<Tvalue>();

    public bool Add(Tkey key, Tvalue Value)
    {
        // A duplicate key is rejected with false, and the stored value stays unchanged.
        if (_map.ContainsKey(key))
            return false;
        _list.Add(Value);
        _map.Add(key, _list.Count - 1);
        return true;
    }

    public bool Remove(Tkey key)
    {
        if (_map.ContainsKey(key))
        {
            int removedIndex = _map[key];
            _list.RemoveAt(removedIndex);
            _map.Remove(key);
            // Removing an item shifts later list items down by one, so every stored index above
            // the removed one is decremented. For example, a, b, c at 0, 1, 2 minus b leaves c at
            // 1. The keys are copied first so the dictionary is not enumerated while it changes.
            foreach (Tkey other in new List<Tkey>(_map.Keys))
            {
                if (_map[other] > removedIndex)
                    _map[other]--;
            }
            return true;
        }
        return false;
    }

    public void Clear()
    {
        _list.Clear();
        _map.Clear();
    }

    public bool Contains(Tkey item)
    {
        return _map.ContainsKey(item);
    }

    public int Count
    {
        get
        {
            return _list.Count;
        }
    }

    public Tvalue this[int index]
    {
        get
        {
            return _list[index];
        }

    }

    public Tvalue this[Tkey key]
    {
        get
        {
            return _list[_map[key]];
        }
    }

}
