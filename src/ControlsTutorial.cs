/*
 * Shows a centred, word-wrapped label across the top of the screen that fades in while showMsg is
 * true and fades out while it is false. Other scripts set the text and the flag through setShowMsg
 * and setMessage. A mouse click locks and hides the cursor, and Escape releases it.
 */
using UnityEngine;

public class ControlsTutorial : MonoBehaviour 
{
	private int w = 550;
	private int h = 100;

	private	bool showMsg;
	private Rect textArea;
	private GUIStyle style;
	private Color textColor;


	private string message = string.Empty;

	void Awake()
	{
		style = new GUIStyle();
		style.alignment = TextAnchor.MiddleCenter;
		style.fontSize = 36;
		style.wordWrap = true;	


		textColor = Color.white;
		textColor.a = 0.0f;

		// Centred horizontally: on a 1280-pixel-wide screen, x = (1280 - 550) / 2 = 365.
		textArea = new Rect((Screen.width - w)/2, 0, w, h);
	}	

	void Update () 
	{
		if(Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
		{
			Screen.lockCursor = true;
			Cursor.visible = false;
		}
		if(Input.GetKeyDown("escape"))
		{
			Screen.lockCursor = false;
			Cursor.visible = true;
		}
	}

	void OnGUI()
	{
		if(showMsg)
		{
			// Alpha changes by 0.5 per second, so a full fade in or out takes about two seconds.
			if(textColor.a <= 1.0f)
				textColor.a += 0.5f * Time.deltaTime;
		}
		else
		{
			if(textColor.a > 0.0f)
				textColor.a -= 0.5f * Time.deltaTime;
		}


		style.normal.textColor = textColor;
		GUI.Label(textArea, message, style);			
	}

	public void setShowMsg(bool show)
	{
		showMsg = show;
	}

	public void setMessage(string msg)
	{
		message = msg;
	}


}
