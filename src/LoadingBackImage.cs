/*
 * Swaps the loading background sprite by screen aspect ratio when the object starts.
 */
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(Image))]
public class LoadingBackImage : MonoBehaviour {


    void Start()
    {
        var image = this.GetComponent<Image>();


        // The float cast avoids integer division; 1920x1080 gives 1.78 and takes the first branch,
        // while 1024x768 gives 1.33 and takes the second.
        float ratio = (float) Screen.width / Screen.height;


        if (ratio > 1.4322916f)
        {
            image.sprite = (Resources.Load<Sprite>("Textures/loading1136x640"));

        }else if (ratio < 1024/700f)
        {
            image.sprite = (Resources.Load<Sprite>("Textures/loading1024x768"));
        }


    }
}
