/*
 * Singleton shop manager with no members beyond what SingletonGame provides.
 */
using Rooster;
using TMPro;
using UnityEngine;

public class ShopManager : SingletonGame<ShopManager>
{
}
