/*
 * Holds a prop's audio, mesh and rigidbody references, plus a helper that draws a label at the
 * prop's screen position.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class Prop : MonoBehaviour
{
    public AudioClip[] clip;
    public AudioSource source;

    [FormerlySerializedAs("mesh")]
    public MeshFilter meshFilter;
    public MeshFilter secondaryMeshFilter;
    public Rigidbody rigid;

    public void OnGUI()
    {
    }


    private void DrawDebugInfo(string _info)
    {
        // Screen points have their origin at the bottom-left, but GUI rects use the top-left, so y
        // is flipped below.
        var viewportPos = Camera.main.WorldToScreenPoint(transform.position);
        
        var content = new GUIContent(_info);
        var guiStyle = GUI.skin.label;
        GUI.backgroundColor = Color.red;
        // This edits the shared skin label style, so the alignment also applies to other labels
        // drawn with it.
        guiStyle.alignment = TextAnchor.UpperLeft;
        var size    = guiStyle.CalcSize(content);
        
        // The backing box starts 5 pixels left of the text and is 10% wider. Halving black also
        // halves its alpha to 0.5.
        Utils.DrawScreenRect(new Rect(viewportPos.x- 5, Screen.height - viewportPos.y, 1.1f*size.x, 1*size.y), Color.black/2);
        GUI.Label(new Rect(viewportPos.x, Screen.height - viewportPos.y, 1*size.x, 1*size.y), content);
    }
}
