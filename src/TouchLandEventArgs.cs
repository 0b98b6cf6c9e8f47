/*
 * Event-args type that carries one Vector3 position as its only data.
 */
using System;
using UnityEngine;

public class TouchLandEventArgs :EventArgs
{
    public Vector3 pos;
}
