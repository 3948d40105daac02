/*
 * Plays a one-time versus intro at start. Blue rises from -1024 and red drops from 1024 to y 0.
 * Between 0.55 and 0.65 s the line grows, the vs badge pops in, and the two emblems slide inward
 * from ±3 to ±1.18. The emblems then bob and turn ±10 degrees in endless 1.35 s ping-pong loops.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIVs : MonoBehaviour
{
	public Transform blue;

	public Transform red;

	public Transform vs;

	public Transform line;

	public Transform obejct1;

	public Transform object2;

	private void Start()
	{
		// The badge and the line's height start at zero, so their tweens grow them from nothing.
		vs.localScale = Vector3.zero;
		line.localScale = new Vector3(line.localScale.x, 0f, line.localScale.z);
		LeanTween.moveLocalY(blue.gameObject, 0f, 0.75f).setFrom(-1024f).setEase(LeanTweenType.easeOutExpo);
		LeanTween.moveLocalY(red.gameObject, 0f, 0.75f).setFrom(1024f).setEase(LeanTweenType.easeOutExpo);
		LeanTween.scale(vs.gameObject, Vector3.one * 0.85757f, 0.25f).setDelay(0.65f).setEase(LeanTweenType.easeOutElastic);
		LeanTween.scaleY(line.gameObject, 5f, 0.35f).setDelay(0.55f);
		LeanTween.moveLocalX(obejct1.gameObject, -1.18f, 0.35f).setFrom(-3f).setDelay(0.65f).setEase(LeanTweenType.easeInOutQuint);
		LeanTween.moveLocalX(object2.gameObject, 1.18f, 0.35f).setFrom(3f).setDelay(0.65f).setEase(LeanTweenType.easeInOutQuint);
		// The emblems bob 0.1 below and above their own local height.
		LeanTween.moveLocalY(obejct1.gameObject, obejct1.localPosition.y - 0.1f, 1.35f).setLoopPingPong().setEase(LeanTweenType.easeInOutSine).setDelay(0.65f);
		LeanTween.moveLocalY(object2.gameObject, object2.localPosition.y + 0.1f, 1.35f).setLoopPingPong().setEase(LeanTweenType.easeInOutSine).setDelay(0.65f);
		LeanTween.rotateY(obejct1.gameObject, 10f, 1.35f).setLoopPingPong().setEase(LeanTweenType.easeInOutSine).setDelay(0.65f);
		LeanTween.rotateY(object2.gameObject, -10f, 1.35f).setLoopPingPong().setEase(LeanTweenType.easeInOutSine).setDelay(0.65f);
	}

	private void Update()
	{
	}
}
