/*
 * Hadoken projectile. Lancer shows it and moves it along x at the given speed, and Fail turns off
 * its collider, stops it and sets "ann" to 1. Touching the enemy player's tag deals hadoken
 * damage, and touching the enemy projectile's tag stops both with "ann" 2.
 */
using UnityEngine;

public class Boule : MonoBehaviour {
	public string tag_player_ennemis = "";
	public string tag_hado_ennemis = "";
	public bool is_destroy=false;

	public Animator ann;

	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	public void Update () {

	}
	public void Lancer(float vitesse){
		gameObject.SetActive (true);
		rigidbody2D.velocity = new Vector2 (vitesse, 0);
	}

	public void Fail(float vitesse){
		gameObject.collider2D.enabled = false;
		gameObject.SetActive (true);
		rigidbody2D.velocity = new Vector2 (0, 0);
		ann.SetInteger ("ann", 1);
		is_destroy = true;

	}

	public void Destroy_me(){
		Destroy (gameObject);
	}

	public void OnTriggerEnter2D(Collider2D ell) {
		// is_destroy marks a projectile as spent, so it hits at most once and a spent one cannot
		// be hit again.
		if (is_destroy) {
			return;
		}
		if (ell.tag == tag_player_ennemis) {
			Animation_torsavia p=(Animation_torsavia) ell.gameObject.GetComponent(typeof(Animation_torsavia));
			p.life_bar.hado_recu();
			is_destroy=true;
			rigidbody2D.velocity = new Vector2 (0, 0);
			ann.SetInteger ("ann", 2);
		}
		if (ell.tag == tag_hado_ennemis) {
			Boule boule=(Boule) ell.gameObject.GetComponent(typeof(Boule));
			if (boule.is_destroy) {
				return;
			}
			boule.ann.SetInteger ("ann", 2);
			ann.SetInteger ("ann", 2);
			is_destroy=true;
			boule.is_destroy=true;
			rigidbody2D.velocity = new Vector2 (0, 0);
			boule.rigidbody2D.velocity = new Vector2 (0, 0);
		}
	} 
}
