/*
 * Declares two public click handlers that do nothing when invoked.
 */
using UnityEngine;

public class ButtonTest : MonoBehaviour {

    public void ButtonClick()
    {
    }
    public void OnClick()
    {
    }
}
