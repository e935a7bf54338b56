/*
 * Forces the label's text to upper case on every frame.
 */
using UnityEngine;

public class TextUpper : MonoBehaviour {
	public UILabel Text_Label;
	
	void Update() 
	{ 	
		Text_Label.text = Text_Label.text.ToUpper();
	}
	
}
