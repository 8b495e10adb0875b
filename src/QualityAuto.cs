/*
 * Picks a render resolution from system RAM when the object wakes: above 2600 MB a 1280 long side,
 * above 1800 MB 960, otherwise 640, always at 60 fps with MSAA off. The short side keeps the
 * screen's aspect ratio. SetRes looks up a QualityAuto in the scene to read isLandscape.
 */
using UnityEngine;

public class QualityAuto : MonoBehaviour
{
    public bool isLandscape = true;        // для landscape-игр
    static float aspect = 1;
    static float mem = 1;

    private void Awake()
    {
        CalculateAspect();
        SetQualityAuto();
    }

    static void CalculateAspect()
    {
        aspect = (float)Screen.currentResolution.width / Screen.currentResolution.height;
    }

    public static void SetQualityAuto()
    {
        mem = SystemInfo.systemMemorySize;

        if (mem > 2600)
        {
            SetRes(1280, 60, 0);
        }
        else if (mem > 1800)
        {
            SetRes(960, 60, 0);
        }
        else
        {
            SetRes(640, 60, 0);
        }
    }

    static void SetRes(int w, int frameRate = 60, int msaa = 0)
    {
        var landscape = FindObjectOfType<QualityAuto>().isLandscape;
        // With a 1920x1080 screen in landscape, w = 1280 gives h = 1280 / 1.78 ≈ 720. In portrait
        // the aspect is inverted, and h is passed as the width.
        int h = (int)(w / (landscape ? aspect : 1f / aspect));

        Application.targetFrameRate = frameRate;
        QualitySettings.antiAliasing = msaa;

        if (landscape)
            Screen.SetResolution(w, h, true);
        else
            Screen.SetResolution(h, w, true);
    }

}
