/*
 * Keeps one shared pair of GameObject lists, one per side, that other code fills, queries and
 * prunes through a single eagerly created instance. Side-specific methods act on one list
 * directly, while GetCount, Get, Gets and Del pick the list by comparing against Owner.JERRY.
 * Nothing checks for null or duplicates, and indices are plain List<T> positions, so order is
 * insertion order and shifts after removals.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Singleton registry of both sides' unit objects. Owner.JERRY maps to m_jerrys, and every other
/// Owner value maps to m_toms.
/// </summary>
public class CharacterList 
{
    private  List<GameObject> m_toms = new List<GameObject>();
    private  List<GameObject> m_jerrys = new List<GameObject>();

    /// <summary>
    /// Private so no second registry can be made; every caller shares the one in instance.
    /// </summary>
    private CharacterList()
    {
        
    }

    /// <summary>
    /// Built during static initialization, so getCharacterList never returns null and needs no lazy
    /// check.
    /// </summary>
    static private CharacterList instance = new CharacterList();

    /// <summary>
    /// Static, so it is shared without going through instance.
    /// </summary>
    static public string m_lastTomID = string.Empty;

    static public CharacterList getCharacterList()
    {
        return instance;
    }
    public void addToms(GameObject tom)
    {
        // Duplicates are allowed; an object added twice is counted twice.
        m_toms.Add(tom);
    }

    public GameObject GetTomByIndex(int i)
    {
        return m_toms[i];
    }

    public void delToms(GameObject tom)
    {
        // Remove drops only the first match and does nothing if the object is absent.
        m_toms.Remove(tom);
    }

    public void DelTomByIndex(int i)
    {
        // RemoveAt shifts later entries down one place, so indices read earlier become stale.
        m_toms.RemoveAt(i);
    }

    public void addJerrys(GameObject jerry)
    {
        m_jerrys.Add(jerry);
    }

    public GameObject GetJerryByIndex(int i)
    {
        return m_jerrys[i];
    }

    public void delJerrys(GameObject jerry)
    {
        m_jerrys.Remove(jerry);
    }

    public void DelJerryByIndex(int i)
    {
        m_jerrys.RemoveAt(i);
    }

    public int GetTomCount()
    {
        return m_toms.Count;
    }

    public int GetJerryCount()
    {
        return m_jerrys.Count;
    }

    public int GetCount(Owner owner)
    {
        if (owner == Owner.JERRY)
        {
            return m_jerrys.Count;
        }
        else
        {
            return m_toms.Count;
        }
    }

    public GameObject GetTom(int i)
    {
        return m_toms[i];
    }

    public GameObject GetJerry(int i)
    {
        return m_jerrys[i];
    }

    /// <summary>
    /// The list is chosen by armyUnit.owner at call time, so the object must still have the owner
    /// it was registered under.
    /// </summary>
    public void Del(StarStrike_ArmyUnit armyUnit)
    {
        if (armyUnit.owner == Owner.JERRY)
        {
            m_jerrys.Remove(armyUnit.gameObject);
        }
        else
        {
            m_toms.Remove(armyUnit.gameObject);
        }
    }

    public GameObject Get(Owner owner, int i)
    {
        if (owner == Owner.JERRY)
        {
            return m_jerrys[i];
        }
        else
        {
            return m_toms[i];
        }
    }

    /// <summary>
    /// Returns the live list, not a copy; changes made by the caller alter the registry.
    /// </summary>
    public List<GameObject> GetToms()
    {
        return m_toms;
    }

    public List<GameObject> GetJerrys()
    {
        return m_jerrys;
    }

    public List<GameObject> Gets(Owner owner)
    {
        if (owner == Owner.JERRY)
        {
            return m_jerrys;
        }
        else
        {
            return m_toms;
        }
    }

    
}
