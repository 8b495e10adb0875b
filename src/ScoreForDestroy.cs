/*
 * Reports this object's destruction to the GameController, passing whether it was a center shot.
 */
using UnityEngine;

public class ScoreForDestroy : MonoBehaviour
{
    public bool centerShot;

    private void OnDestroy()
    {
        GameController gameController = FindObjectOfType<GameController>();
        // FindObjectOfType returns null when no controller exists.
        if (gameController != null)
        {
            gameController.DummyDestroyed(centerShot);
        }

    }
}
