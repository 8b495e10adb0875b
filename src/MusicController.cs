/*
 * Switches between menu and game music by muting one AudioSource and unmuting the other. The
 * choice follows MenuController's game flag and the edges where Time.timeScale moves between 0 and
 * 1.
 */
using UnityEngine;

public class MusicController : MonoBehaviour
{
    public AudioSource menu;
    public AudioSource game;

    /// <summary>
    /// Time scale seen on the previous frame, compared each Update to detect pause and unpause
    /// edges.
    /// </summary>
    private float lastTimeScale;
    // Use this for initialization
    void Start ()
    {
        lastTimeScale = Time.timeScale;
        if (lastTimeScale == 0)
        {
            game.mute = true;
            menu.mute = false;
        }
        else
        {
            game.mute = false;
            menu.mute = true;
        }
    }

    // Update is called once per frame
    void Update ()
    {
        if (!MenuController.Instance.isGame)
        {
            game.mute = true;
            menu.mute = false;
            // Returning early skips the lastTimeScale update, so the value from the last in-game
            // frame is kept.
            return;
        }

        // Only exact moves between 0 and 1 count; an unpause unmutes every AudioSource in the
        // scene, not just these two.
        if (lastTimeScale == 0 && Time.timeScale == 1)
        {
            AudioSource[] sources = FindObjectsOfType<AudioSource>();
            foreach (AudioSource source in sources)
            {
                source.mute = false;
            }

            game.mute = false;
            menu.mute = true;

        }
        else if (lastTimeScale == 1 && Time.timeScale == 0)
        {
            AudioSource[] sources = FindObjectsOfType<AudioSource>();
            foreach (AudioSource source in sources)
            {
                source.mute = true;
            }

            game.mute = true;
            menu.mute = false;
        }

        lastTimeScale = Time.timeScale;
    }
}
