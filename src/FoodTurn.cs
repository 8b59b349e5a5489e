using UnityEngine;

/// <summary>
/// Order the cutting scene walks through. main is the default value, so a fresh controller starts
/// there.
/// </summary>
public enum FoodTurn
{
    main,       //  选择主食
    assist,     //  选择辅
    seasoner    //  选择调料
}
