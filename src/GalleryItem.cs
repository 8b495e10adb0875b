/*
 * One buyable location's state, price, buy button and price label.
 */
using UnityEngine.UI;

[System.Serializable]
public class GalleryItem
{
    public bool isBought;
    public Button buyButton;
    public int cost;
    public Text costText;
}
