// Stand-in for Unity's UI (UnityEngine.UI), UnityEngine.Events, UnityEngine.SceneManagement and
// UnityEngine.EventSystems: the members that src/ calls. Nothing is drawn; the values are held.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>Records the scene asked for; the host builds it.</summary>
        public static void LoadScene(int index) => Host.RequestedScene = index;
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.SceneIndex, name = Host.SceneName };
    }
}

namespace UnityEngine.UI
{
    public class Graphic : EventSystems.UIBehaviour
    {
        public Color color = Color.white;
        Material own;
        /// <summary>
        /// With no material set, each Graphic here makes one of its own on first read; Unity
        /// returns the shared default material instead.
        /// </summary>
        public Material material { get => own ??= new Material(); set => own = value; }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : EventSystems.UIBehaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class InputField : EventSystems.UIBehaviour
    {
        public string text = "";
    }
}
