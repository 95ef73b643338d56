/*
 * Drives a top-down view in which Tab swaps between an orthographic main camera and a perspective
 * second camera, and the scroll wheel zooms both within the same bounds. The movement axes pan a
 * target object that the main camera follows at a fixed offset, while the bracket keys turn the
 * main camera in quarter steps. Start must run before Update, as it captures the target's home
 * position and the camera's offset. Each frame Update reads the yaw first, then picks which world
 * axis each input axis drives for that quarter.
 */
using System;
using UnityEngine;
using Boo.Lang;


[Serializable]
public partial class CameraControl : MonoBehaviour {
	/// <summary>
	/// heightMainStart equals heightMax, so both views start fully zoomed out; tempShift is
	/// replaced in Start.
	/// </summary>
	public CameraControl() {
		speed = 10f;
		shiftPressed = 20f;
		tempShift = 1f;
		scrollSpeed = 5f;
		heightMainStart = 15f;
		heightMin = 5f;
		heightMax = 15f;
	}
	
	public virtual void Start() {
		mainCamera.enabled = true;
		secondCamera.enabled = false;
		mainCameraObj.SetActive(true);
		secondCameraObj.SetActive(false);
		thirdCameraObj.SetActive(false);
		mainCameraTransform.localPosition = new Vector3(0f, 0f, 0f);
		mainCamera.orthographicSize = heightMainStart;
		secondCamera.fieldOfView = heightMainStart;
		targetObjectTransformVector = targetObjectTransform.position;
		// Taken after the local position is zeroed and used as the fixed offset added to the
		// target each frame.
		defaultCameraPosition = mainCameraTransform.position;
		defaultCameraRotation = mainCameraTransform.eulerAngles;
		Vector3 rot = mainCameraTransform.eulerAngles;
		rot.y = defaultCameraRotation.y;
		mainCameraTransform.eulerAngles = rot;
		// Keeps the base speed so releasing Left Shift can restore it after shiftPressed replaced
		// it.
		tempShift = speed;
	}
	
	public virtual void Update() {
		// The else matters: without it, a press that just disabled mainCamera would pass the
		// second test and re-enable it in the same frame.
		if (Input.GetKeyDown(KeyCode.Tab) && mainCamera.enabled == true) {
			mainCamera.enabled = false;
			secondCamera.enabled = true;
			mainCameraObj.SetActive(false);
			secondCameraObj.SetActive(true);
		} else {
			if (Input.GetKeyDown(KeyCode.Tab) && !mainCamera.enabled) {
				mainCamera.enabled = true;
				secondCamera.enabled = false;
				mainCameraObj.SetActive(true);
				secondCameraObj.SetActive(false);
			}
		}
		// Rounding to tenths drops small axis noise; a notch of -0.1 gives 1 / 10 * 5 = 0.5 more
		// size, and the same notch adds 1 / 15 * 5 ≈ 0.33 to the field of view.
		mainCamera.orthographicSize += (Mathf.Round(-Input.GetAxis("Mouse ScrollWheel") * 10) / 10) * scrollSpeed;
		mainCamera.orthographicSize = Mathf.Clamp(mainCamera.orthographicSize, heightMin, heightMax);
		secondCamera.fieldOfView += (Mathf.Round(-Input.GetAxis("Mouse ScrollWheel") * 10) / 15) * scrollSpeed;
		// The field of view is clamped to the same 5 to 15 range as the orthographic size.
		secondCamera.fieldOfView = Mathf.Clamp(secondCamera.fieldOfView, heightMin, heightMax);
		heightMainUpdate = mainCamera.orthographicSize;
		heightSecondUpdate = secondCamera.fieldOfView;
		// Read before the key mapping so panning follows the current yaw, rounded to whole degrees
		// as a yaw read back can be a hair off the angle set.
		cameraRotation.y = Mathf.Round(mainCameraTransform.eulerAngles.y);
		// Speed is swapped, not scaled, and each key event fires once per press.
		if (Input.GetKeyDown(KeyCode.LeftShift)) {
			speed = shiftPressed;
		} else if (Input.GetKeyUp(KeyCode.LeftShift)) {
			speed = tempShift;
		}
		// Panning input and the Space, 1 and 2 jumps only take effect while followCenter is set.
		if (followCenter == true) {
			// The rounded yaw lies in [0, 360], so it falls in one of the quarter bands.
			if (cameraRotation.y >= 0 && cameraRotation.y <= 89) {
				move = new Vector3(-Input.GetAxis("Horizontal"), 0f, -Input.GetAxis("Vertical"));
			} else {
				if (cameraRotation.y >= 90 && cameraRotation.y <= 179) {
					// At yaw 90, Horizontal drives world z and Vertical drives negative x.
					move = new Vector3(-Input.GetAxis("Vertical"), 0f, Input.GetAxis("Horizontal"));
				} else {
					if (cameraRotation.y >= 180 && cameraRotation.y <= 269) {
						move = new Vector3(Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical"));
					} else {
						if (cameraRotation.y >= 270 && cameraRotation.y <= 360) {
							move = new Vector3(Input.GetAxis("Vertical"), 0f, -Input.GetAxis("Horizontal"));
						}
					}
				}
			}
			if (Input.GetKeyDown(KeyCode.Space)) {
				// Space returns the target to where it stood at Start and resets the yaw to 0.
				targetObjectTransform.position = targetObjectTransformVector;
				mainCameraTransform.eulerAngles = new Vector3(0f, 0f, 0f);
			}
			if (Input.GetKeyDown(KeyCode.Alpha1)) {
				targetObjectTransform.position = moveToLocation1.position;
			}
			if (Input.GetKeyDown(KeyCode.Alpha2)) {
				targetObjectTransform.position = moveToLocation2.position;
			}
		}
		targetObjectTransform.position += (move * speed) * Time.deltaTime;
		mainCameraTransform.position = targetObjectTransform.position + defaultCameraPosition;
		updatedCamera.y = mainCameraTransform.eulerAngles.y;
		// The yaw read back can be a hair off the quarter step that the bracket keys and Space set,
		// so 90 and 270 are compared rounded.
		if (mainCameraTransform.eulerAngles.y == 0 && cameraRotation.y <= 89) {
			if (Input.GetKeyDown(KeyCode.LeftBracket)) {
				// Left bracket steps the yaw back by a quarter and right bracket forward, wrapping
				// 0 to 270 and 270 to 0.
				mainCameraTransform.eulerAngles = new Vector3(0f, 270f, 0f);
			}
			if (Input.GetKeyDown(KeyCode.RightBracket)) {
				mainCameraTransform.eulerAngles = new Vector3(0f, 90f, 0f);
			}
			return;
		} else {
			if (Mathf.Round(mainCameraTransform.eulerAngles.y) == 90 && cameraRotation.y <= 179) {
				if (Input.GetKeyDown(KeyCode.LeftBracket)) {
					mainCameraTransform.eulerAngles = new Vector3(0f, 0f, 0f);
				}
				if (Input.GetKeyDown(KeyCode.RightBracket)) {
					mainCameraTransform.eulerAngles = new Vector3(0f, 180f, 0f);
				}
			} else {
				if (mainCameraTransform.eulerAngles.y >= 180 && mainCameraTransform.eulerAngles.y <= 269) {
					if (Input.GetKeyDown(KeyCode.LeftBracket)) {
						mainCameraTransform.eulerAngles = new Vector3(0f, 90f, 0f);
					}
					if (Input.GetKeyDown(KeyCode.RightBracket)) {
						mainCameraTransform.eulerAngles = new Vector3(0f, 270f, 0f);
					}
					return;
				} else {
					if (Mathf.Round(mainCameraTransform.eulerAngles.y) == 270 && mainCameraTransform.eulerAngles.y <= 360) {
						if (Input.GetKeyDown(KeyCode.LeftBracket)) {
							mainCameraTransform.eulerAngles = new Vector3(0f, 180f, 0f);
						}
						if (Input.GetKeyDown(KeyCode.RightBracket)) {
							mainCameraTransform.eulerAngles = new Vector3(0f, 0f, 0f);
						}
					}
				}
			}
		}
	}
	
	public virtual void Main() {
	}
	
}
