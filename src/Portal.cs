/*
 * Teleports a possessed rice ball on contact through the scene's PortalManager, then stops its own
 * particles and leaves a deactivation effect behind.
 */
using UnityEngine;

public class Portal : MonoBehaviour
{
    private PortalManager manager;

    public ParticleSystem portal;
    public ParticleSystem appearEffect;

    public Collider thisCol;

    public GameObject portalDeactivate;

    public bool triggerable = true;

    private Vector3 endSize = new Vector3(0.35f, 0.35f, 0.35f);

    private void Awake()
    {
        // Only the first PortalManager found is used, so every portal shares it.
        manager = FindObjectOfType<PortalManager>();
    }
    private void OnEnable()
    {
         // Pulses the scale back and forth to 0.35 over half a second for as long as the object
         // exists, restarting each time it is enabled.
         iTween.ScaleTo(gameObject, iTween.Hash("scale", endSize, "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
       
    }

   
    private void OnTriggerEnter(Collider other)
    {
        // The ball must be controlled, not merely touching, to travel.
        if (triggerable && other.GetComponentInParent<RiceBall>() && other.GetComponentInParent<FlippableObject>().possessed)
        {
            // Stops the ball attaching while it is being moved.
            other.GetComponentInParent<RiceBall>().canAttach = false;
            manager.Teleport(gameObject, other.GetComponentInParent<FlippableObject>().gameObject);
            portal.Stop();
            Instantiate(portalDeactivate, transform.position, Quaternion.identity);
            
        }
    }
}
