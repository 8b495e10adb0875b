/*
 * When enabled, unlocks the first "LastLevel" entries of levelList (default 1, at most 25): each
 * becomes clickable, its child "Text" shows and its child "Image" hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionController : MonoBehaviour
{
    public GameObject prefab;
    public Transform container;

    public GameObject[] levelList;

    void OnEnable()
    {
        var lastLevel = PlayerPrefs.GetInt("LastLevel", 1);
        for (int i = 0; i < 25; i++)
        {
            if (i < lastLevel)
            {
                var level = levelList[i];
                level.GetComponent<Button>().interactable = true;
                level.transform.Find("Text").gameObject.SetActive(true);
                level.transform.Find("Image").gameObject.SetActive(false);
            }
        }
    }


}
