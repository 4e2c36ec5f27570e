/*
 * Turns the attached ParticleEmitter's emission on for a given number of seconds. Awake starts it
 * switched off.
 */
using UnityEngine;
using System.Collections;

public class FlameThrower : MonoBehaviour
{
    private ParticleEmitter pe;
    // Use this for initialization
    void Awake()
    {
        pe = GetComponent<ParticleEmitter>();
        pe.emit = false;
    }

    public void activate(float time)
    {
        pe.emit = true;
        // Each call starts its own timer, so an earlier timer can end a later burst early.
        StartCoroutine(deactivate(time));
    }

    private IEnumerator deactivate(float time)
    {
        yield return new WaitForSeconds(time);
        pe.emit = false;
    }
}
