/*
 * Sets the Animator's "animation" to 1 on frames where D, E and Space are all held and to 0
 * otherwise, storing the result in hadoken.
 */
using UnityEngine;

public class Animation_hadoken : MonoBehaviour {
	public Animator animator;
	public bool hadoken;
	// Use this for initialization
	public void Start () {
		animator = (Animator)GetComponent (typeof(Animator));
	}
	
	// Update is called once per frame
	public void Update () {
		if (Input.GetKey (KeyCode.D) && Input.GetKey (KeyCode.E) && Input.GetKey (KeyCode.Space)) {
			hadoken = true;
		}else{
			hadoken = false;
		}
		if (hadoken) {
			animator.SetInteger ("animation", 1);
		} else {
			animator.SetInteger ("animation", 0);
		}

	}
}
