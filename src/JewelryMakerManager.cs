/*
 * Holds the chosen jewelry type in a static field that lasts the whole run.
 */
using UnityEngine;

public class JewelryMakerManager : MonoBehaviour
{
    public static JewelryType chosenJewelryType;
}
