using UnityEngine;

/// <summary>
/// Keeps a world-space health display turned toward the camera every frame. It scales the display
/// with distance so it keeps a steady on-screen size, and holds its height at the root's first
/// child plus yOffset.
/// </summary>
public class HealthLook : MonoBehaviour {

	private Camera mainCamera;
	float camX;
	public float yOffset;
	public float sizeOffset;
	// Use this for initialization
	void Start () {
		mainCamera = GameObject.Find("Main Camera").camera;
		camX = mainCamera.transform.localEulerAngles.y;
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(mainCamera.transform);
		float dist = (Camera.main.transform.position - transform.position).magnitude;
		// Scale grows in proportion to distance. At 20 units with sizeOffset 10, each axis scales
		// to 2.
		transform.localScale = new Vector3(dist/sizeOffset,dist/sizeOffset,dist/sizeOffset);
		// Reads the first child of the root in local space, so the display follows that child as
		// it moves up or down.
		float yPos = transform.root.GetChild(0).localPosition.y+yOffset;
		
		transform.localPosition = new Vector3(transform.localPosition.x,yPos,transform.localPosition.z);
}
}
