/*
 * Exposes one difficulty button image to the editor and runs no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;

public class KingdefenseDiffcultyItem : MonoBehaviour
{
    public Image mDefenseBtn;
    void Start()
    {

    }

    void Update()
    {

    }

    public void Info()
    {
        
    }
}
