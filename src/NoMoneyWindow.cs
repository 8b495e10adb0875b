/*
 * Shows the out-of-money window and keeps one retry action: each OpenWindow replaces it, and Retry
 * hides the window before running it, if set.
 */
using UnityEngine;

public class NoMoneyWindow : MonoBehaviour
{
    public static NoMoneyWindow Instance { get; private set; }

    public GameObject window;

    System.Action retryAction;

    void Awake()
    {
        Instance = this;
    }

    public void OpenWindow(System.Action retry)
    {
        retryAction = retry;
        window.SetActive(true);
    }

    // The window's button: tries the kept purchase again.
    public void Retry()
    {
        window.SetActive(false);
        if (retryAction != null)
        {
            retryAction();
        }
    }
}
