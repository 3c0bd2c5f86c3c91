using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ManualLayout is zero, so unset fields default to it.
/// </summary>
public enum ShuffleMode
{
    ManualLayout,  // Children keep their current order in hierarchy, shuffling is only made at the layout level
    AutoReparent   // Children are reordered within the hierarchy
}
