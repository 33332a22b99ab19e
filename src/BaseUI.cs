/*
 * Declares the two play modes, Normal and Pause, as an enum nested in an otherwise empty script.
 */
using UnityEngine;

public class BaseUI : MonoBehaviour {

	public enum Mode
	{
		Normal,
		Pause
	}
}
