using UnityEngine;

/// <summary>
/// On the left earring: secondEarring is the right one, which Jewelry gives the same stones and
/// base colour.
/// </summary>
public class JewelryEarring : MonoBehaviour
{
    public GameObject secondEarring;
}
