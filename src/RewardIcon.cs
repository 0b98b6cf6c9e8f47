/*
 * MonoBehaviour whose only member, OnEvent, has an empty body.
 */
using UnityEngine;
using Common.Utils;
using Common.Tools;

public class RewardIcon : MonoBehaviour {

    public void OnEvent()
    {
    }

}
