/*
 * Two static int counters, alreadyRated and appStartedNumber, live for the whole run.
 */
using UnityEngine;

public class Rate : MonoBehaviour
{
    public static int alreadyRated;
    public static int appStartedNumber;
}
