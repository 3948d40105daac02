/*
 * Turns this object into a brief fire blast that resets nearby flippable characters and swaps one
 * burger or hot dog it catches for a fresh raw one. Start hides the fire effect and arms the
 * respawn flag. Kaboom is a coroutine, so callers must run it through StartCoroutine for its
 * two-second wait to work. The respawn flag is shared between the overlap loop and the coroutine's
 * end, so at most one replacement spawns per blast. The flag is re-armed when the effect hides.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Napalm : MonoBehaviour
{
    public GameObject fireEffect;


    public bool canDestroy;

    public FlamesController controller;

    private bool respawn;
    public AudioClip explodeNoise;
    // Start is called before the first frame update
    private void Start()
    {
        fireEffect.SetActive(false);

        respawn = true;

    }
    public IEnumerator Kaboom()
    {

        fireEffect.SetActive(true);
        AudioManager.instance.PlaySound(explodeNoise, fireEffect, 0.5f, AudioType.CLIP, true);
        canDestroy = true;
        if (canDestroy)
        {

            // The 0.1-unit sphere matches the gizmo drawn in OnDrawGizmos, so the editor shows the
            // exact blast reach.
            foreach (Collider c in Physics.OverlapSphere(transform.position + new Vector3(0, 0, 0), 0.1f))
            {
                // spwans replacement objects based on destroyed object


                if (respawn)
                {

                    if (c.GetComponentInParent<Burger>())
                    {
                        // Clearing the flag first also skips the HotDog check below, even for this
                        // same collider.
                        respawn = false;
                        // The raw replacement appears 4 units above the destroyed item's stored
                        // spawn point, not where it burned.
                        MonoSingleton<ObjectPooler>.Instance.SpawnObject(ObjectPoolType.BURGER_RAW, c.GetComponentInParent<FlippableObject>()._spawnPosition + new Vector3(0, 4, 0), Quaternion.identity);
                        Destroy(c.GetComponentInParent<FlippableObject>().gameObject);
                    }
                    if (c.GetComponentInParent<HotDog>())
                    {
                        respawn = false;

                        Debug.Log(c.name);

                        MonoSingleton<ObjectPooler>.Instance.SpawnObject(ObjectPoolType.SAUSAGE_RAW, c.GetComponentInParent<FlippableObject>()._spawnPosition + new Vector3(0, 4, 0), Quaternion.identity);
                        Destroy(c.GetComponentInParent<FlippableObject>().gameObject);
                    }
                }

                // Every flippable object in range is reset, including ones that were not replaced.
                if (c.GetComponentInParent<FlippableObject>())
                {
                    c.GetComponentInParent<FlippableObject>().ResetCharacter(false);
                }


            }
        }

        canDestroy = false;
        // Keeps the flames visible, and further replacements blocked, for two seconds.
        yield return new WaitForSeconds(2f);
        fireEffect.SetActive(false);
        respawn = true;



       
    }
    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position + new Vector3(0, 0, 0), 0.1f);
    }

}
