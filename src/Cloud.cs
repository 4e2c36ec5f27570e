/*
 * One static value that every script reads and writes; plants add to it each time they send flow
 * to the sky.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
    public static float cloudPower = 0;
}
