// Stand-in for the UIWidgets package of Unitycoding (not that package), which no registry serves:
// a tooltip that can be closed, and the trigger that keeps the tooltip's text.
using UnityEngine;

namespace Unitycoding.UIWidgets
{
    public class Tooltip : MonoBehaviour
    {
        /// <summary>Hides the tooltip.</summary>
        public void Close() => gameObject.SetActive(false);
    }

    public class TooltipTrigger : MonoBehaviour
    {
        public string tooltip;
        public bool ShowBackground;
    }
}
