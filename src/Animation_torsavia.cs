/*
 * Controls one fighter from configurable keys: each frame it reads input into flags, sets
 * horizontal velocity and picks the Animator's integer "animation" state. coup_de_poing and
 * coup_de_poing_fini open and close the punch window that OnTriggerEnter2D checks. lancer_hadoken
 * spawns a Boule paid for through the life bar, and killed stops input handling.
 */
using UnityEngine;

public class Animation_torsavia : MonoBehaviour {
	public Animator animator;
	public bool marche_droite;
	public bool marche_gauche;
	public bool bas;
	public bool saut;
	public bool compteur_saut;
	public object debout_pos;
	public bool hadoken;
	public bool poing;
	public bool au_sol;
	public float vitesse_saut=18.2f;
	public bool isdead;
	public life_barscript life_bar;
	public Animation_torsavia ennemis;

	public Boule hado_boule_original;
	public bool coup_de_poing_lancer;
	public Vector2 hado_ofset;
	public float hado_vitesse=20.2f;

	public BoxCollider2D box_poing;
	public bool box_poing_enabled;
	public bool box_poing_trigger;
	public Vector2 box_poing_center;
	public Vector2 box_poing_size;

	public BoxCollider2D box_body;
	public bool box_body_enabled;
	public bool box_body_trigger;
	public Vector2 box_body_center;
	public Vector2 box_body_size;

	public KeyCode keyLeft=KeyCode.Q;
	public KeyCode keyRight=KeyCode.D;
	public KeyCode keyJump=KeyCode.Z;
	public KeyCode keyDown=KeyCode.S;
	public KeyCode keyPunch=KeyCode.X;
	public KeyCode[] keysHado={KeyCode.E, KeyCode.D, KeyCode.Space};

	// Use this for initialization
	public void Start () {
		animator = (Animator)GetComponent (typeof(Animator));

		// Start copies each collider's settings into these fields, and Update writes the fields
		// back every frame, so the fields, not the colliders, decide the boxes.
		box_poing_enabled = box_poing.enabled;
		box_poing_trigger = box_poing.isTrigger;
		box_poing_size = box_poing.size;
		box_poing_center = box_poing.center;
		Debug.Log (box_poing_center);

		box_body_enabled = box_body.enabled;
		box_body_trigger = box_body.isTrigger;
		box_body_size = box_body.size;
		box_body_center = box_body.center;
		Debug.Log (box_body_center);
	}
	// Update is called once per frame
	public void Update () {
		// When dead, the punch box is switched off and the body box forced on, and the rest of
		// Update is skipped so no input is read.
		box_poing.enabled = box_poing_enabled && !isdead;
		box_body.enabled = box_body_enabled || isdead;
		if (isdead) {
			return;
		}

		box_poing.isTrigger = box_poing_trigger;
		box_poing.size = box_poing_size;
		box_poing.center = box_poing_center;


		box_body.isTrigger = box_body_trigger;
		box_body.size = box_body_size;
		box_body.center = box_body_center;



		if (Input.GetKey (keyRight)) {
			marche_droite = true;
		} else {
			marche_droite=false;
		}
		if (Input.GetKey (keyLeft)){
			marche_gauche = true;
		} else {
			marche_gauche=false;
		}



		if (Input.GetKeyDown (keyJump)) {
			saut = true;
		} else {
			saut=false;
		}
		if (Input.GetKey (keyPunch)) {
			poing = true;
		} else {
			poing=false;
		}
		if (Input.GetKey (keyDown)) {
			bas = true;
		} else {
			bas=false;
		}

		// Starts true and is cleared by any key of keysHado that is not held, so an empty array
		// leaves it true.
		hadoken=true;
		for (var i = 0; i < keysHado.Length; i++){

			if (!Input.GetKey(keysHado[i])) {
				hadoken=false;
			}
		}
		// Grounded means y is 0 or below, while several later checks use y <= 5 instead.
		au_sol=!(transform.position.y > 0);
		if (!saut) {
			animator.SetInteger ("animation", 1);
		}
		if (au_sol) {
			compteur_saut=false;
		}
		Vector2 velo;
		// Horizontal speed is set in three passes: left, right, then both. With Q and D held it
		// goes -5, then 5, then 0 with animation 0. With punch held and one direction, x ends at
		// 0.
		if (marche_gauche&&!poing) {
			velo = rigidbody2D.velocity;
			velo.x=-5;
			rigidbody2D.velocity = velo;
			if (au_sol) {
				animator.SetInteger ("animation", 1);
				velo = rigidbody2D.velocity;
				velo.x=-5;
				rigidbody2D.velocity = velo;
			}
		} else if (!marche_droite) {
			velo = rigidbody2D.velocity;
			velo.x=0;
			rigidbody2D.velocity = velo;
			if (transform.position.y <= 5) {
				animator.SetInteger ("animation", 0);
			}
		}
		if (marche_droite&&!poing) {
			velo = rigidbody2D.velocity;
			velo.x=5;
			rigidbody2D.velocity = velo;
			if (transform.position.y <= 5) {
				animator.SetInteger ("animation", 1);
			}
		} else if (!marche_gauche) {
			velo = rigidbody2D.velocity;
			velo.x=0;
			rigidbody2D.velocity = velo;
			if (transform.position.y <= 5) {
				animator.SetInteger ("animation", 0);
			}
		}
		if (marche_gauche&&marche_droite) {
			velo = rigidbody2D.velocity;
			velo.x=0;
			rigidbody2D.velocity = velo;
			if (transform.position.y <= 5) {
				animator.SetInteger ("animation", 0);
			}
		}
		// A jump starts only from the ground on the frame keyJump goes down, replacing vertical
		// velocity with vitesse_saut.
		if (saut && au_sol) {
			animator.SetInteger ("animation", 2);
			velo = rigidbody2D.velocity;
			velo.y = vitesse_saut;
			rigidbody2D.velocity = velo;
		} 
		if (transform.position.y > 5) {
			compteur_saut = true;
		}
		// Each later check overwrites "animation", so the last true one wins: punch (5) beats
		// hadoken (4), which beats crouch (3), which beats jump (2).
		if (bas && au_sol) {
			animator.SetInteger ("animation", 3);
		}
		if (hadoken && au_sol) {
			animator.SetInteger ("animation", 4);
		}
		if (poing && au_sol && !marche_droite && !marche_gauche) {
			animator.SetInteger ("animation", 5);
		}
	}

	public void OnTriggerEnter2D(Collider2D ell) {
		Debug.Log ("coucou");
		// Damage is dealt only when the enemy's body is touched while the punch window is open, and
		// the window closes after the first hit, so one punch hurts once.
		if (coup_de_poing_lancer && ell == ennemis.box_body) {
			coup_de_poing_lancer = false;
			Debug.Log ("tag:"+ell.tag);
			ennemis.life_bar.poing_recu();
		}
	} 
	public void coup_de_poing(){
		coup_de_poing_lancer = true;
	}
	public void coup_de_poing_fini(){
		coup_de_poing_lancer = false;
	}

	public void lancer_hadoken(){

		var pos=new Vector3(transform.position.x+hado_ofset.x, transform.position.y+hado_ofset.y, -8);
		Boule boule=(Boule)Instantiate(hado_boule_original, pos, Quaternion.identity);
		boule.transform.rotation=hado_boule_original.transform.rotation;
		// The Boule is created either way; if the meter cannot pay, it plays its fail state and
		// this fighter loses degat_hado_fail health.
		if (life_bar.lancer_hado()) {
			boule.Lancer(hado_vitesse);
		} else {
			boule.Fail(hado_vitesse);
			life_bar.hado_fail();
		}
	}

	public void killed(){
		// Once isdead is set, Update returns early from then on, so animation 6 is set here
		// instead.
		isdead = true;
		animator.SetInteger ("animation", 6);
	}
	public void restart(){
		Application.LoadLevel (Application.loadedLevel);
	}
}
