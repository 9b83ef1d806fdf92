using UnityEngine;

/// <summary>
/// 加载管理: on "LvlManager", carries the name of the scene the Loading scene opens next.
/// </summary>
public class LoadingManager : MonoBehaviour
{
    private string sceneId;

    void Awake()
    {
        // The id is set before Application.LoadLevel("Loading") and read in that scene, so the
        // object must outlive the load.
        DontDestroyOnLoad(gameObject);
    }

    public void setSceneId(string id)
    {
        sceneId = id;
    }

    public string GetSceneId()
    {
        return sceneId;
    }
}
