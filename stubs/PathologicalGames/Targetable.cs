// Stand-in for PathologicalGames' TargetPRO: targets keep their detection delegates.
using UnityEngine;

namespace PathologicalGames
{
    /// <summary>
    /// Detects nothing here, so no Targetable delegate is ever called.
    /// </summary>
    public class TargetTracker : MonoBehaviour
    {
    }

    public class Targetable : MonoBehaviour
    {
        public delegate void OnDetectedDelegate(TargetTracker source);
        public delegate void OnNotDetectedDelegate(TargetTracker source);
        public OnDetectedDelegate onDetected;
        public OnNotDetectedDelegate onNotDetected;

        public void AddOnDetectedDelegate(OnDetectedDelegate del)
        {
            onDetected += del;
        }

        public void AddOnNotDetectedDelegate(OnNotDetectedDelegate del)
        {
            onNotDetected += del;
        }
    }
}
