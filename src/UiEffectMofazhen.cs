/*
 * Turns on ui_effect_ronghe, then a coroutine hides Mian_Quality_upgrade and shows Panel one
 * second later.
 */
using UnityEngine;
using System.Collections;

public class UiEffectMofazhen : MonoBehaviour
{
    public GameObject ui_effect_ronghe;
    public GameObject Mian_Quality_upgrade;
    public GameObject Panel;

    public void OnEvent()
    {
        ui_effect_ronghe.SetActive(true);
        StartCoroutine(Wait());
    }
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1);
        Mian_Quality_upgrade.SetActive(false);
        Panel.SetActive(true);
    }
}
