// Replacement for ColorCorrectionCurves of Unity's Standard Assets: an image effect, empty here
// since nothing is rendered; only its enabled flag is used.
namespace UnityStandardAssets.ImageEffects
{
    public class ColorCorrectionCurves : UnityEngine.MonoBehaviour { }
}
