/*
 * Carries a clicked map log's position, vertical offset and tip panel to event handlers.
 */
using System;
using UnityEngine;

public class ClickMapLogEventArgs : EventArgs
{
    public int PositionOfClickMapLog;
    public float OffsetY;
    public GameObject LogTipPanel;
}
