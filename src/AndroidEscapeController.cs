/*
 * Keeps Inspector-set references to a background object and two buttons, and cancelling
 * deactivates that background object.
 */
using UnityEngine;
using DG;
using DG.Tweening;
using Common.Base;
using LitJson;
using UnityEngine.UI;

public class AndroidEscapeController : MonoSingleton<AndroidEscapeController> {

    //--------------------------------------------
    // Inspector
    //--------------------------------------------

    //画像
    public GameObject BackgroundImage;

    public Button OKButton;
    public Button CancelButton;


    //--------------------------------------------
    // private
    //--------------------------------------------
    void Start()
    {

    }


    void Update()
    {

    }

    private void OnCancel()
    {
        // Deactivating the background also hides its child objects. BackgroundImage must be
        // assigned in the Inspector, or this line throws.
        this.BackgroundImage.SetActive(false);
    }


    //--------------------------------------------
    // Unity Event
    //--------------------------------------------

    private void OnDestroy()
    {
    }
}
