/*
 * Cycles a UI Text through Loading_text plus one, two, three, four, then zero dots. It advances
 * one step every 0.3 s, starting at once, through InvokeRepeating.
 */
using UnityEngine;
using UnityEngine.UI;

public class loadingAnimation : MonoBehaviour {

	Text text_;
	public string Loading_text = string.Empty;

	string dots_ = string.Empty;
	int num_dots = 0;
	// Use this for initialization
	void Start () {
		text_ = gameObject.GetComponent<Text> ();
		InvokeRepeating ("AddDot",0,0.3f);
	}

	void AddDot(){

		dots_ = string.Empty;

		num_dots = num_dots + 1;
		if (num_dots > 4) {
			num_dots = 0;
			dots_ = string.Empty;
		}

		for (int i =0; i < num_dots ;i++) {
			dots_ += ".";
		}
		text_.text = Loading_text + dots_;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
