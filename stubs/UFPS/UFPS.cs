// Stand-in for the UFPS first-person asset (not the asset itself): the camera shake settings, the
// weapon handler and the player's inventory, with only the members the scripts use.
using System.Collections.Generic;
using UnityEngine;

public class vp_FPCamera : MonoBehaviour
{
    public float ShakeSpeed;
    public Vector3 ShakeAmplitude;
    public bool MuteShakes;
}

public class vp_FPWeaponHandler : MonoBehaviour
{
    // 1-based; 0 is no weapon.
    public int CurrentWeaponIndex;
}

public class vp_ItemType : Object
{
}

public class vp_PlayerInventory : MonoBehaviour
{
    readonly Dictionary<vp_ItemType, int> counts = new Dictionary<vp_ItemType, int>();

    public int GetItemCount(vp_ItemType type)
    {
        return counts.TryGetValue(type, out int count) ? count : 0;
    }

    public void SetItemCount(vp_ItemType type, int amount)
    {
        counts[type] = amount;
    }

    public bool TryGiveItems(vp_ItemType type, int amount)
    {
        SetItemCount(type, GetItemCount(type) + amount);
        return true;
    }
}
