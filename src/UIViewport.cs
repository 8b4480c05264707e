/*
 * Each LateUpdate, the two marker transforms are projected through the source camera, and this
 * camera's normalized viewport rect and orthographic size are fitted to the area between them.
 */
using UnityEngine;

/// <summary>
/// Manipulate the viewport rectangle of the camera in order to achieve the specified look.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
			if (topLeft != null && bottomRight != null)
			{
				Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
				
				// Screen coordinates grow upward, so the bottom-right y is the rect's origin and
				// tl.y minus br.y is its height.
				Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
					(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
				// Orthographic size scales with the viewport's height fraction; for example a
				// half-height rect with fullSize 1 gives 0.5.
				float otho = fullSize * rect.height;

				if (rect != mCam.rect) mCam.rect = rect;
				if (mCam.orthographicSize != otho) mCam.orthographicSize = otho;
			}
	}
}
