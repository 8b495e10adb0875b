/*
 * Keeps the two team scores of a round and ends it: AddScore can finish the round at once, and
 * GameOverNow unlocks the next mission when the player's side leads, sets the return-to-menu
 * preferences and reloads scene 0 at normal speed. Pause and resume stop or restart time and show
 * or hide the menu canvas.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    static GameController _instance;
    public static GameController Instance
    {
        get
        {
            // The lookup is redone once the cached controller is destroyed, since a destroyed
            // object compares equal to null.
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameController>();
            }
            return _instance;
        }
    }

    // 0 is the player's side, 1 the enemies'.
    public float[] teamScores = new float[2];

    public vp_FPWeaponHandler weaponSelect;
    public vp_PlayerInventory inventory;
    public vp_ItemType bulletsType;

    public void AddScore(bool playerTeam, int points, bool endsRound)
    {
        teamScores[playerTeam ? 0 : 1] += points;
        if (endsRound)
        {
            GameOverNow();
        }
    }

    public void RespawnPlayer()
    {
        Barricade barricade = FindObjectOfType<Barricade>();
        barricade.HP = barricade.maxHP;
        barricade.ARMOR = barricade.maxArmor;
    }

    public void DummyDestroyed(bool centerShot)
    {
        AddScore(true, centerShot ? 2 : 1, false);
    }

    public void GameOverNow()
    {
        // A win unlocks the mission after the one played.
        if (teamScores[0] > teamScores[1])
        {
            // With CurrentLevel 3 and LastLevel 2, LastLevel becomes 4; Max keeps it from going
            // down.
            PlayerPrefs.SetInt("LastLevel", Mathf.Max(PlayerPrefs.GetInt("LastLevel", 1), PlayerPrefs.GetInt("CurrentLevel", 1) + 1));
        }
        PlayerPrefs.SetInt("isMenu", 1);
        PlayerPrefs.SetInt("fromGame", 1);
        PlayerPrefs.Save();
        Time.timeScale = 1.0f;
        SceneManager.LoadScene(0);
    }

    public void OnPauseClick()
    {
        Time.timeScale = 0f;
        MenuController.Instance.menuCanvas.SetActive(true);
    }

    public void OnResumeClick()
    {
        Time.timeScale = 1.0f;
        MenuController.Instance.menuCanvas.SetActive(false);
    }
}
