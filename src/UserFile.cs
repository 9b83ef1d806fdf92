/*
 * Static entry point to the shared UserFileControl table store. The partial load fills only the
 * role and music tables, the full load fills all tables, and the component survives scene changes.
 */
using UnityEngine;

public class UserFile : MonoBehaviour
{
    public static UserFileControl Instance;

    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    public static void LoadPartialResource()
    {
        Instance = UserFileControl.InitIns();
        Instance.LoadRole();
        Instance.LoadMusic();
    }

    public static void LoadAllResource()
    {
        Instance = Instance ?? UserFileControl.InitIns();
        Instance.Load();
    }
}
