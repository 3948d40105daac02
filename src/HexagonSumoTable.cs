/*
 * Runs an endless hazard cycle on one randomly picked hexagon at a time. ChooseHexes picks an
 * index, FlashHexagons marks that tile with a particle effect for 5 seconds, and then one of three
 * coroutine pairs, chosen by _type, moves or hides the tile and restores it. The restoring
 * coroutine calls ChooseHexes again. Every step reads the shared _hexNumbers index, and each
 * coroutine starts the next one only at its end, so a single chain runs unless ChooseHexes is
 * called again from outside, which starts a second chain sharing that index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HexagonSumoTable : MonoBehaviour
{
    public List<GameObject> _hexagons;

    /// <summary>
    /// Index into _hexagons of the tile currently flashing or moving; only ChooseHexes sets it.
    /// </summary>
    public int _hexNumbers;
    public ParticleSystem hexagonEffects;

    public AudioClip noise;

    public enum InteractionType
    {
        raise=0,
        dissapear = 1,
        drop = 2
    }

    public InteractionType _type;

    [SerializeField]
    Vector3 offset;

    [SerializeField]
    int rand;

    // Start is called before the first frame update
    private void Start()
    {
        hexagonEffects.Stop();

        ChooseHexes();
    }

    public void ChooseHexes()
    {
        

        // Integer Random.Range excludes the upper bound, so the result is 0 to Count-1, and the
        // same tile can be picked twice in a row. An empty list gives 0, and the later lookup
        // throws.
        _hexNumbers = Random.Range(0, _hexagons.Count);     
        StartCoroutine(FlashHexagons());
    }

    public IEnumerator FlashHexagons()
    {
        // The single effect is moved rather than instantiated, so only one tile is marked at a
        // time.
        hexagonEffects.transform.position = _hexagons[_hexNumbers].transform.position + offset;


        hexagonEffects.Play();

        yield return new WaitForSeconds(5f);

        hexagonEffects.Stop();

        // Any value outside the three named members falls back to the raise cycle.
        switch (_type)
        {
            case InteractionType.raise:
                StartCoroutine(RaiseBlocks());
                break;
            case InteractionType.dissapear:
                StartCoroutine(VanishBlocks());
                break;
            case InteractionType.drop:
                StartCoroutine(DropBlocks());
                break;
            default:
                StartCoroutine(RaiseBlocks());
                break;
        }

       
    }

    public IEnumerator RaiseBlocks()
    {
        // Moves the tile 1 unit up its local y in 0.2 seconds; LowerBlocks moves it the same
        // distance back. The clip plays only when noise is assigned.
        iTween.MoveBy(_hexagons[_hexNumbers], iTween.Hash("y", 1f, "time", 0.2f, "easetype", iTween.EaseType.linear, "local", true));

        if(noise)
        {
            AudioManager.instance.PlaySound(noise, _hexagons[_hexNumbers].gameObject, 0.3f);
        }


        yield return new WaitForSeconds(5f);



        StartCoroutine(LowerBlocks());
    }

    public IEnumerator LowerBlocks()
    {
        iTween.MoveBy(_hexagons[_hexNumbers], iTween.Hash("y", -1f, "time", 0.2f, "easetype", iTween.EaseType.linear, "local", true));
        if (noise)
        {
            AudioManager.instance.PlaySound(noise, _hexagons[_hexNumbers].gameObject, 0.3f);
        }

        yield return new WaitForSeconds(1f);


      
        ChooseHexes();
    }

    public IEnumerator DropBlocks()
    {
        // Drops 2 units; ReraiseBlocks moves it back up by exactly this amount, so the two
        // distances must stay equal.
        iTween.MoveBy(_hexagons[_hexNumbers], iTween.Hash("y", -2f, "time", 0.2f, "easetype", iTween.EaseType.linear, "local", true));

        if (noise)
        {
            AudioManager.instance.PlaySound(noise, _hexagons[_hexNumbers].gameObject, 0.3f);
        }

        yield return new WaitForSeconds(0.1f);
        // After 0.1 s, while the 0.2 s drop is still running, the first child collider found is
        // disabled so objects on the tile fall through; ReraiseBlocks enables it again.
        _hexagons[_hexNumbers].GetComponentInChildren<Collider>().enabled = false;
        yield return new WaitForSeconds(5f);

        StartCoroutine(ReraiseBlocks());
    }

    public IEnumerator ReraiseBlocks()
    {
        iTween.MoveBy(_hexagons[_hexNumbers], iTween.Hash("y", 2f, "time", 0.2f, "easetype", iTween.EaseType.linear, "local", true));

        if (noise)
        {
            AudioManager.instance.PlaySound(noise, _hexagons[_hexNumbers].gameObject, 0.3f);
        }

        _hexagons[_hexNumbers].GetComponentInChildren<Collider>().enabled = true;
        yield return new WaitForSeconds(1f);
     



        ChooseHexes();
    }



    public IEnumerator VanishBlocks()
    {


        // Shrinks x and z to zero and keeps y; the collider is disabled one second later, once the
        // tile is flat.
        iTween.ScaleTo(_hexagons[_hexNumbers].gameObject, iTween.Hash("x", 0 , "z", 0,  "time", 0.2f, "easetype", iTween.EaseType.linear, "local", true));
        if (noise)
        {
            AudioManager.instance.PlaySound(noise, _hexagons[_hexNumbers].gameObject, 0.3f);
        }

        yield return new WaitForSeconds(1f);
        _hexagons[_hexNumbers].GetComponentInChildren<Collider>().enabled = false;

        yield return new WaitForSeconds(5f);

        StartCoroutine(ShowBlocks());
    }

    public IEnumerator ShowBlocks()
    {

        // Sets x and z to a fixed 0.5 rather than to the scale the tile had before vanishing, and
        // re-enables the collider at once.
        iTween.ScaleTo(_hexagons[_hexNumbers].gameObject, iTween.Hash("x", 0.5f, "z", 0.5f, "time", 0.2f, "easetype", iTween.EaseType.linear, "local", true));

        _hexagons[_hexNumbers].GetComponentInChildren<Collider>().enabled = true;
        if (noise)
        {
            AudioManager.instance.PlaySound(noise, _hexagons[_hexNumbers].gameObject, 0.3f);
        }

        yield return new WaitForSeconds(5f);
       
        ChooseHexes();
    }
}
