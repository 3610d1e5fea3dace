// Stand-in for the Chronos time-control asset: a Timeline's deltaTime is Time.deltaTime times the
// time scale that the game sets for all timelines.
using UnityEngine;

namespace Chronos
{
    public class Timeline : MonoBehaviour
    {
        public static float timeScale = 1;
        public float deltaTime => Time.deltaTime * timeScale;
    }
}
