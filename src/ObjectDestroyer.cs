using UnityEngine;

public class ObjectDestroyer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit _hit;

        // Casts straight up from 0.55 above the pivot every frame, with no range limit. Any
        // FlippableObject hit is reset again on every frame it stays above.
        if(Physics.Raycast(transform.position + (new Vector3(0f,0.55f,0f)), Vector3.up, out _hit, Mathf.Infinity))
        {
            Debug.Log(_hit.collider.name);

            if(_hit.collider.GetComponentInParent<FlippableObject>())
            {
                Debug.Log("HIT");
                _hit.collider.GetComponentInParent<FlippableObject>().ResetCharacter(false);
            }
        }

    }
}
