/*
 * Shows the stored coin total in the label on Start.
 */
using UnityEngine;
using CommonMethods;

public class CoinController : MonoBehaviour
{
    public SpriteText coin;

    private void Start()
    {
        coin.Text = UserGold.GetCoin().ToString();
    }
}
