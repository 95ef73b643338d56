/*
 * Declares the camera controller's state as public fields, which Unity serializes and shows in the
 * Inspector: movement, shift and scroll speeds, a height range and start and update heights, a
 * follow flag, references to the cameras, their objects and target transforms, and working
 * vectors.
 */
using UnityEngine;


public partial class CameraControl : MonoBehaviour {
	public float speed;
	public float shiftPressed;
	public float tempShift;
	public float scrollSpeed;
	public float heightMainStart;
	public float heightMin;
	public float heightMax;
	public float heightMainUpdate;
	public float heightSecondUpdate;
	public bool followCenter;
	public Camera mainCamera;
	public Camera secondCamera;
	public GameObject mainCameraObj;
	public GameObject secondCameraObj;
	public GameObject thirdCameraObj;
	public Transform mainCameraTransform;
	public Transform targetObjectTransform;
	public Transform moveToLocation1;
	public Transform moveToLocation2;
	public Vector3 targetObjectTransformVector;
	public Vector3 defaultCameraPosition;
	public Vector3 defaultCameraRotation;
	public Vector3 cameraRotation;
	public Vector3 updatedCamera;
	public Vector3 move;
}
