using UnityEngine;

public class WeaponStats : MonoBehaviour
{
    [System.Serializable]
    public class Weapon
    {
        public string name;
        public bool soldOnStart;
        public bool infiniteAmmo;
        // Start and highest upgrade level of each characteristic.
        public int[] charMin;
        public int[] charMax;
    }

    public Weapon[] weapons;

    // Price of an upgrade by the level it starts from.
    public float[] characteristicsCost;

    public int GetWeaponsCount()
    {
        return weapons.Length;
    }

    public Weapon GetWeapon(int i)
    {
        return weapons[i];
    }
}
