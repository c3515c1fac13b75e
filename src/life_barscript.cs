/*
 * Holds a fighter's health, subtracts damage for punches, hadoken hits and failed hadokens, shows
 * vie/viemax on life_bar and calls perso.killed at 0.
 */
using UnityEngine;

public class life_barscript : MonoBehaviour {
	public int viemax=250;
	public int vie=250;
	public int degat_poing=10;
	public int degat_hado=50;
	public int degat_hado_fail=10;

	public Animation_torsavia perso;
	public loaded_bar life_bar;
	public loaded_bar hado_bar;

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}

	public void poing_recu(){
		vie=vie-degat_poing;
		life_bar.setValue(vie*1.0f/viemax);
		// setValue clamps to 0..1, so health below zero still reads 0 and kills.
		if (life_bar.value == 0) {
			perso.killed();
		}
	}
	public void hado_recu(){
		vie=vie-degat_hado;
		life_bar.setValue (vie * 1.0f / viemax);
		if (life_bar.value == 0) {
			perso.killed();
		}
	}
	public void hado_fail(){
		vie=vie-degat_hado_fail;
		life_bar.setValue (vie * 1.0f / viemax);
		if (life_bar.value == 0) {
			perso.killed();
		}
	}
	public bool can_lancer_hado(){
		// Strictly above 0.333, so a full meter allows three throws (at 1, 0.667 and 0.334) and
		// the fourth, at 0.001, is refused.
		return hado_bar.value > 0.333f;
	}
	public bool lancer_hado(){
		bool can_lancer=can_lancer_hado ();
		if (can_lancer) {
			hado_bar.setValue (hado_bar.value - 0.333f);
		}
		return can_lancer;
	}
}
