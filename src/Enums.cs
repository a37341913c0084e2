/*
 * Declares the game's shared enumerations: a list of named colors, the kinds of event that fire an
 * effect, a three-step doneness scale, eyelash and jewelry kinds, and a scroll direction.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

#region 데이타 관리

public enum Colors
{
    aqua, black, blue, brown, cyan, darkblue, fuchsia, green, grey, lightblue, lime, magenta, maroon, navy, olive, purple, red, silver, teal, white, yellow
}

#endregion 데이타 관리

#region 고임자 관리

/// <summary>
/// Each member has an explicit value, so its stored integer stays the same if members are
/// reordered; Unity serializes enum fields as these integers.
/// </summary>
public enum EEffectTriggerEnum
{
    OnTriggerEnter = 0,
    OnTriggerStay = 1,
    OnRub = 2,
}

#endregion 고임자 관리

#region 속눈썹 관리

/// <summary>
/// Has no access modifier, so it is internal to the assembly. Its values rise from under done to
/// over done.
/// </summary>
enum ETargetDoneGood
{
    UnderDone = 0,
    DoneGood = 1,
    OverDone = 2
}

public enum EyeLashType
{
    Top = 0,
    Type2 = 1
}

#endregion




#region My_Jewelry_Scene

[System.Serializable]
public enum JewelryType
{
    Necklace = 0,
    Tiara = 1,
    Bracelet = 2,
    Earrings = 3
}
#endregion

#region ScrollSnaps
/// <summary>
/// Can be *Right* or *Left* right is default
/// </summary>
public enum ScrollMovementDirection
{
    Right = 0,
    Left = 1
}

#endregion
