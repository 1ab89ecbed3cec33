/*
 * Holds the spike's Animator and defines five coroutines that each wait a fixed delay, from 0.2 to
 * 1 second in 0.2-second steps, then make the spike blink.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpikeBlink : MonoBehaviour {
    private Animator animator;

    void Start(){
        animator = GetComponent<Animator>();
    }
    void Update(){
        int BlinkChance = UnityEngine.Random.Range(1, 5);
    }

    IEnumerator WaitOne() {
        yield return new WaitForSeconds(0.2f);
        animator.Play("Spike_Blink");
    }

    IEnumerator WaitTwo() {
        yield return new WaitForSeconds(0.4f);
        animator.Play("Spike_Blink");
    }

    IEnumerator WaitThree() {
        yield return new WaitForSeconds(0.6f);
        animator.Play("Spike_Blink");
    }

    IEnumerator WaitFour() {
        yield return new WaitForSeconds(0.8f);
        // This one fires the Blink trigger; the others play the Spike_Blink state directly.
        animator.SetTrigger("Blink");
    }

    IEnumerator WaitFive() {
        yield return new WaitForSeconds(1f);
        animator.Play("Spike_Blink");
    }
}
