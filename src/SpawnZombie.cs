/*
 * Instantiates a randomly chosen prefab at this object's position and rotation and registers its
 * BaseScript with BattleSearch.
 */
using UnityEngine;
using TacticalAI;

public class SpawnZombie : MonoBehaviour
{
    public GameObject[] unitPrefabs;
    public int teamId;
    public int[] enemyTeamsId;

    public void Spawn()
    {
        // Integer Random.Range excludes the upper bound, so every prefab index can be picked.
        GameObject unit = Instantiate(unitPrefabs[Random.Range(0,unitPrefabs.Length)], transform.position, transform.rotation);
        BattleSearch.Instance.units.Add(unit.GetComponent<BaseScript>());
    }
}
