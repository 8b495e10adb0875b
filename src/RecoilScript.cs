/*
 * Drives weapon recoil on the vp_FPCamera: Reshake restarts a shake, and Update fades its
 * ShakeSpeed from shakeSpeed to zero over totalShakeTime seconds, then mutes shakes.
 */
using UnityEngine;

public class RecoilScript : MonoBehaviour
{
    public float shakeSpeed;
    private float shakeAmplitude;
    public float totalShakeTime;

    private float progress;
    private vp_FPCamera fpCamera;

    readonly float[] shakeForWeapon = new float[10] { 4, 30, 10, 40, 30, 20, 20, 10, 10, 30 };

    // Use this for initialization
    void Start()
    {
        shakeAmplitude = shakeForWeapon[0];
        fpCamera = FindObjectOfType<vp_FPCamera>();
        progress = 1;
    }
    private void Update()
    {
        // Clamping keeps Lerp at zero speed and lets the equality check below hold.
        if (progress > 1)
        {
            progress = 1;
        }

        fpCamera.ShakeSpeed = Mathf.Lerp(shakeSpeed, 0, progress);
        if (progress == 1)
        {
            fpCamera.MuteShakes = true;
        }

        // With totalShakeTime 0.5 and a 0.02 s frame, progress grows by 0.04, reaching 1 after 25
        // frames.
        progress += Time.deltaTime / totalShakeTime;
    }

    public void Reshake()
    {
        fpCamera.MuteShakes = false;
        fpCamera.ShakeAmplitude = new Vector3(shakeAmplitude, shakeAmplitude, 0);
        progress = 0;
    }
}
