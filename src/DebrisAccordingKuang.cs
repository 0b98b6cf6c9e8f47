/*
 * Holds one icon image and one text label for the UI, with no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebrisAccordingKuang : MonoBehaviour
{
    public Image ImageDebrisItemIcon;
    public Text TextHaveAndNeedItems;
}
