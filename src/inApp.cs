using UnityEngine;

/// <summary>
/// The script on the in-app purchase prefab: Main.Start instantiates it into Game.iap, and
/// Quavetix.onBuy looks it up on the object InApp.
/// </summary>
public class inApp : MonoBehaviour
{
}
