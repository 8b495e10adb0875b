using UnityEngine;

using System.Collections;

using UnityEngine.UI;

public class Barricade : MonoBehaviour
{
    /// <summary>
    /// maximum health for barricade
    /// </summary>
    public float maxHP;
    /// <summary>
    /// HP value
    /// </summary>
    float hp;
    /// <summary>
    /// Property of hp
    /// </summary>
    public float HP
    {
        get { return hp; }
        set
        {
            hp = value;
            barHealth.fillAmount = hp / maxHP;
            if (hp <= 0f)
            {
                GameController.Instance.AddScore(false, 1, true);
                GameController.Instance.RespawnPlayer();
            }
        }
    }

    /// <summary>
    /// maximum armor for barricade
    /// </summary>
    public float maxArmor;
    /// <summary>
    /// Armor value
    /// </summary>
    float armor;
    /// <summary>
    /// Property of armor
    /// </summary>
    public float ARMOR
    {

        get { return armor; }
        set
        {
            armor = value;
            barArmor.fillAmount = armor / maxArmor;
        }
    }

    /// <summary>
    /// how much barricade is bloced damage and armor protected damage value
    /// </summary>
    public float armorValue;

    /// <summary>
    /// health bar
    /// </summary>
    public Image barHealth;

    /// <summary>
    /// armor bar
    /// </summary>
    public Image barArmor;

    /// <summary>
    /// damage flash effect
    /// </summary>
    public Image redEffect;

    /// <summary>
    /// timer eror sound
    /// </summary>
    float timerSound;

    Coroutine redEffectAnimation;

    /// <summary>
    /// hits whose damage is not applied yet
    /// </summary>
    int hitsPending;

    private void Awake()
    {
        // Each saved level adds 10% to a base of 100; level 3 gives 130. A missing key reads as 0,
        // giving 100.
        maxHP = (1f + 0.1f * PlayerPrefs.GetInt("HealthStat")) * 100;
        maxArmor = (1f + 0.1f * PlayerPrefs.GetInt("ArmorStat")) * 100;
    }

    void Start()
    {
        HP = maxHP;
        ARMOR = maxArmor;
        timerSound = 0;
        // Replaces any inspector value; 75 means three quarters of each hit is blocked.
        armorValue = 75;
    }

    /// <summary>
    /// Get damage barricade
    /// </summary>
    /// <param name="_damage">damage value</param>
    public void GetDamage(float _damage)
    {
        // Stopping the previous coroutine also ends its flash, so the flash restarts on every hit.
        // It is stopped only once no damage is pending, so that no hit is lost.
        if (redEffectAnimation != null && hitsPending == 0) StopCoroutine(redEffectAnimation);
        hitsPending++;
        redEffectAnimation = StartCoroutine(GetDamageLater(_damage));
    }

    IEnumerator GetDamageLater(float damage)
    {
        yield return new WaitForSeconds(0.05f);
        hitsPending--;
        // The blocked part is cut to a whole number first: damage 10 blocks 7, so HP loses 3.
        HP -= damage - (int)(damage * (armorValue / 100));
        ARMOR -= (damage * 0.5f);
        // Once armour drops below zero, every later hit lands at full damage.
        if (armor < 0)
        {
            armorValue = 0;
        }

        redEffect.color = Color.white;

        for (int i = 0; i <= 10; i++)
        {
            // Alpha falls from 1.0 to 0 over about one second.
            redEffect.color = new Color(1, 1, 1, 0.1f * (10 - i));
            yield return new WaitForSeconds(0.1f);
        }
    }

    private void Update()
    {
        if (timerSound > 0)
        {
            timerSound -= Time.deltaTime;
        }
    }
}
