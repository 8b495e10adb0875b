/*
 * Forwards weapon and ammo purchases for the value NUM to the MenuController singleton.
 */
using UnityEngine;

public class ShopWeaponPersonal : MonoBehaviour
{
    public int NUM;

    public void BuyWeapon()
    {
        MenuController.Instance.OnBuyWeapon(NUM);
    }
    public void BuyAmmo()
    {
        MenuController.Instance.OnBuyAmmo(NUM);
    }
}
