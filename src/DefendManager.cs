/*
 * Declares a manager class whose only constructor does nothing.
 */
using UnityEngine;
using LitJson;
using Common.Base;
using NetProto;
using DG.Tweening;
using System.Timers;

public class DefendManager
{
    
    public DefendManager()
    { 
        
    
    }
}
