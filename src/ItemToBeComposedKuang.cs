/*
 * Holds one image and one text label for the UI, with no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemToBeComposedKuang : MonoBehaviour
{
    public Image ImageItemToBeComposed;
    public Text TextGetNumbers;
}
