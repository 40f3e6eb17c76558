using UnityEngine;

/// <summary>
/// Attach it to a button and it will enable or disable objects on click.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick ()
	{
		// With no target the click does nothing. state decides enable or disable.
		if (target != null)
			NGUITools.SetActive(target, state);
	}
}
