/*
 * Copies the coin label text from CutControl's instance into this label on every enable.
 */
using UnityEngine;

public class UserCoinController : MonoBehaviour {

	public SpriteText coin;

    void OnEnable()
    {
        coin.Text = CutControl.instance.currentCoin.Text;
    }
}
