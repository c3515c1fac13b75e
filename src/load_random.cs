using UnityEngine;

public class load_random : MonoBehaviour {

	public Sprite[] bgs;
	public SpriteRenderer spriteRenderer;

	// Use this for initialization
	public void Start () {
		// Scaled by Length and shifted by -0.5 so the rounding gives 0..Length-1; with 3 sprites
		// and 0.9 it gives 2. A value of 1 with an even Length would round to Length, so it is kept
		// at Length-1.
		int i=Mathf.RoundToInt (
			Mathf.Min (Random.value * bgs.Length - 0.5f, bgs.Length - 1));
		spriteRenderer.sprite = bgs [i];
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
