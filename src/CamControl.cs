using UnityEngine;

/// <summary>
/// Receives the camera messages: SetCamAim and SetCamWalk move the archer's camera to its aim and
/// walk views; Target1 turns CamBoy to the fallen archer.
/// </summary>
public class CamControl : MonoBehaviour {

	public Vector3 aimView;
	public Vector3 walkView;

	void SetCamAim()
	{
		transform.localPosition = aimView;
	}

	void SetCamWalk()
	{
		transform.localPosition = walkView;
	}

	void Target1(Transform target)
	{
		transform.LookAt(target);
	}
}
