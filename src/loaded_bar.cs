/*
 * Shows a 0..1 value as a bar growing along x: setValue clamps it, sets scale.x to maxX*value and
 * moves the centre to anchorX + longeurX*value/2. Update fills or drains it at speedLoad per
 * second, stopping at 1 or 0.
 */
using UnityEngine;

public class loaded_bar : MonoBehaviour {

	public float anchorX;
	public float longeurX;
	public float maxX;

	public float value=0;
	public float speedLoad=0;

	// Use this for initialization
	public void Start () {

		setValue (value);

	}
	
	// Update is called once per frame
	public void Update () {

		if (speedLoad > 0 && value < 1) {
			setValue (Mathf.Min (1, value + speedLoad * Time.deltaTime));
		}else
		if (speedLoad < 0 && value > 0) {
			setValue (Mathf.Max (0, value + speedLoad * Time.deltaTime));
		}
	
	}

	public void setValue(float val){
		value = Mathf.Max (Mathf.Min (val, 1f), 0f);

		Vector3 pos = gameObject.transform.position;
		Vector3 scale = gameObject.transform.localScale;

		pos.x = anchorX + longeurX * value*0.5f;
		scale.x = maxX * value;

		gameObject.transform.position = pos;
		gameObject.transform.localScale = scale;
	}


}
