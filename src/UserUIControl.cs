using UnityEngine;

/// <summary>
/// Shows the player's stored coin count and can show or hide its own GameObject.
/// </summary>
public class UserUIControl : MonoBehaviour
{
    public SpriteText goldCount;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
            // Read each frame so saved coin changes appear at once; a missing "coin" key shows 0.
            goldCount.Text = PlayerPrefs.GetInt("coin").ToString();
    }

    /// <summary>
    /// Activates this GameObject.
    /// </summary>
    private void Show()
    {
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Deactivates this GameObject.
    /// </summary>
    private void Close()
    {
        // While inactive, Update stops and the count is not refreshed.
        this.gameObject.SetActive(false);
    }
}
