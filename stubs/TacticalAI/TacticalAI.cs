// Stand-in for the TacticalAI asset (not the asset itself): the AI unit and the registry of units
// that the AI searches, with only the members the scripts use.
using System.Collections.Generic;
using UnityEngine;

namespace TacticalAI
{
    public class BaseScript : MonoBehaviour
    {
    }

    public class BattleSearch : MonoBehaviour
    {
        public List<BaseScript> units = new List<BaseScript>();

        public static BattleSearch Instance
        {
            get { return FindObjectOfType<BattleSearch>(); }
        }
    }
}
