using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Light))] //Requires that the component has Light in order to work
public class WFX_LightFlicker : MonoBehaviour
{
    public float time = .05f; //Set new Light state (on or off) every x seconds
    private float timer; //Internal parameters

    void Start()
    {
        timer = time;
        StartCoroutine("Flicker");
    }
    IEnumerator Flicker()
    {
        while (true)
        {
            GetComponent<Light>().enabled = !GetComponent<Light>().enabled; //Change the Light from off to on or on to off
            // The wait counts frame times, so the light holds at least time seconds. With 0.05 at
            // 60 fps, it holds for 3 frames.
            do
            {
                timer -= Time.deltaTime;
                yield return null;
            } while (timer > 0f);
            // Overshoot from the last frame is dropped rather than carried into the next wait.
            timer = time;
        }
    }
}
