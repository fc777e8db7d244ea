// Stand-in for the FingerGestures plug-in (not FingerGestures): the host puts a finger down or lifts
// it, and every finger detector sends OnFingerDown / OnFingerUp with the finger's screen position.
using UnityEngine;

public class FingerEvent
{
    public Vector2 Position { get; set; }
}

public class FingerDownDetector : MonoBehaviour
{
}

public class FingerUpDetector : MonoBehaviour
{
}

public static class FingerGestures
{
    public static void FingerDown(Vector2 screenPos)
    {
        foreach (FingerDownDetector detector in Object.FindObjectsOfType<FingerDownDetector>())
        {
            if (detector.enabled) detector.SendMessage("OnFingerDown", new FingerEvent { Position = screenPos });
        }
    }

    public static void FingerUp(Vector2 screenPos)
    {
        foreach (FingerUpDetector detector in Object.FindObjectsOfType<FingerUpDetector>())
        {
            if (detector.enabled) detector.SendMessage("OnFingerUp", new FingerEvent { Position = screenPos });
        }
    }
}
