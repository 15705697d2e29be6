using UnityEngine;

public class bone_setting_script : MonoBehaviour {

	Vector3 pos_;
	// Use this for initialization
	void Start () {
		pos_ = transform.localPosition;	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Each frame this restores the local position captured in Start.
		transform.localPosition = pos_;
	}
}
