using UnityEngine;
namespace MoreMountains.NiceVibrations
{
    /// <summary>
    /// Values are implicit from 0, so Selection is the default and inserting a member shifts all
    /// later ones, e.g. VIBRATE is 7.
    /// </summary>
    public enum HapticTypes
    {
        Selection,              // use for very light feedback, such as the button
        Success,                // use for a success feedback
        Warning,                // use for a warning feedback
        Failure,                // use for a failure feedback
        LightImpact,            // use for light impacts
        MediumImpact,           // use for medium impacts
        HeavyImpact,            // use for heavy impacts
        VIBRATE,                // can be used in case selection, success, warning, failure, light, medium, heavy don't feel strong enough
        gold,                   // 可自定义参数.
        ult                     // 可自定义参数.
    }
}
