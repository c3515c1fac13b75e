/*
 * Moves a sprite sideways from the keyboard each frame, keeping its vertical velocity: D moves it
 * right at 5 and Q left at 5. Moving sets the Animator's "animation" to 1, and standing still sets
 * it to 0.
 */
using UnityEngine;

public class Animation_Yaka : MonoBehaviour {
	public Animator animator;

	// Use this for initialization
	public void Start () {
		animator = (Animator)GetComponent (typeof(Animator));
	}
	
	// Update is called once per frame
	public void Update () {
		Vector2 last_velo = rigidbody2D.velocity;
		// Z counts only on the frame it goes down, and only while y is at most 5; on that frame it
		// beats D and Q.
		if (Input.GetKeyDown (KeyCode.Z) && transform.position.y <= 5) {
			animator.SetInteger ("animation", 1);
			rigidbody2D.velocity = new Vector2 (-5, last_velo.y);
		} else {
			if (Input.GetKey (KeyCode.D)) {
				animator.SetInteger ("animation", 1);
				rigidbody2D.velocity = new Vector2 (5, last_velo.y);
			}else if (Input.GetKey (KeyCode.Q)) {
				animator.SetInteger ("animation", 1);
				rigidbody2D.velocity = new Vector2 (-5, last_velo.y);
			} else {
				animator.SetInteger ("animation", 0);
				rigidbody2D.velocity = new Vector2 (0, last_velo.y);
			}
		}
	}
}
