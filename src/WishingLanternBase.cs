/*
 * Empty MonoBehaviour type that the wishing game lists and passes around as a lantern.
 */
using UnityEngine;

public class WishingLanternBase : MonoBehaviour
{
    
}
