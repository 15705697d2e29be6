using UnityEngine;

/// <summary>
/// Shoots the archer's arrows: the fire button sets isArrowThrown, and the shoot clip's event
/// (through ArcherControll.ThrowArrow) throws one arrow along the camera's aim.
/// </summary>
public class SpawnScript : MonoBehaviour {

	public bool isArrowThrown;
	public GameObject arrow;
	public Transform bow;
	public Transform cam;

	public void Fire()
	{
		isArrowThrown = true;
	}

	public void Throw_Arrow()
	{
		GameObject arrow_ = Instantiate(arrow, bow.position, cam.rotation);
		RaycastHit hit;
		// The arrow is handed what the aim hits; with no hit it flies on until it is destroyed.
		if (Physics.Raycast(cam.position, cam.forward, out hit))
		{
			arrow_.GetComponent<AutoDestroy>().hitp(hit);
		}
		GetComponent<ArcherControll>().Controller.ArrowSoundThrow();
	}
}
