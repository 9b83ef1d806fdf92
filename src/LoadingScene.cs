/*
 * Loading screen: on start it unloads unused assets and begins an async load of the scene id given
 * by the LoadingManager on LvlManager, while Black steps through four x positions.
 */
using UnityEngine;
using System.Collections;

class LoadingScene : MonoBehaviour
{
    public Camera cam;
    public GameObject Black;

    int index;
    float time;

    float[] xOffset = new float[] { 427.972f, 451.6583f, 467.8533f, 488.1991f };

    void Awake()
    {
        Resources.UnloadUnusedAssets();
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(LoadScene());
    }

    void FixedUpdate()
    {
        time += Time.deltaTime;
        // Each step past 0.3 seconds advances index, and index % 4 cycles the offsets; for
        // example, index 5 uses xOffset[1].
        if (time > 0.3)
        {
            index = index + 1;
            time = 0;
            Black.transform.localPosition = new Vector3(xOffset[index % 4], Black.transform.localPosition.y, Black.transform.localPosition.z);
        }
    }

    IEnumerator LoadScene()
    {
         LoadingManager loadingManager = GameObject.Find("LvlManager").GetComponent<LoadingManager>();
        yield return Application.LoadLevelAsync(loadingManager.GetSceneId());
    }
}
