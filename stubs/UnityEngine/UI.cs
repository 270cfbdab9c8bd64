// Stand-in for the Unity engine (not Unity): the UI widgets, the event system's drag and drop
// interfaces and scene management. The host shows the widgets and loads the scenes.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public void Select() => EventSystem.current.currentSelectedGameObject = gameObject;
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        /// <summary>
        /// A plain field: setting it calls no listener, unlike Unity, where setting isOn invokes
        /// onValueChanged.
        /// </summary>
        public bool isOn;
    }

    public class InputField : Selectable
    {
        public string text = "";
    }

    /// <summary>Setting value moves the caption to that option; adding options refreshes it.</summary>
    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        public Text captionText;
        public List<OptionData> options = new List<OptionData>();
        private int current;

        public int value
        {
            get => current;
            set
            {
                // Setting value calls no listener here, whereas Unity's Dropdown invokes
                // onValueChanged when its value changes.
                if (value == current || options.Count == 0) return;
                current = System.Math.Clamp(value, 0, options.Count - 1);
                RefreshShownValue();
            }
        }

        public void AddOptions(List<string> names)
        {
            foreach (var n in names) options.Add(new OptionData(n));
            RefreshShownValue();
        }

        public void RefreshShownValue()
        {
            if (!(captionText is null))
                captionText.text = options.Count > 0 ? options[System.Math.Clamp(current, 0, options.Count - 1)].text : "";
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        public GameObject currentSelectedGameObject;
    }

    public class PointerEventData { }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler { void OnDrop(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>The old scene's objects end and the host builds the named one, at the end of the frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string name) => Host.pendingScene = name;

        public static AsyncOperation LoadSceneAsync(string name)
        {
            var op = new AsyncOperation { scene = name };
            Host.loading.Add(op);
            return op;
        }

        public static Scene GetActiveScene() => new Scene { name = Host.sceneName };
    }
}
