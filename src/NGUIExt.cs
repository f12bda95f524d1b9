/*
 * Tests whether a screen position lies over GUI by casting a ray from a GUI camera against the
 * NGUI and ViewCubeNGUI layers.
 */
using UnityEngine;

public static class NGUIExt {

	private static bool IsGUI(Vector3 pos) {
		Camera nguiCam = UICamera.mainCamera;
		return IsGUI(pos, nguiCam);
	}

	/// <summary>
	/// Returns true as soon as any camera in the array reports a hit.
	/// </summary>
	public static bool IsGUI(Vector3 pos, Camera[] nguiCam) {
		foreach(Camera cam in nguiCam) {
			if(IsGUI(pos, cam)) {
				return true;
			}
		}
		return false;
	}

	public static bool IsGUI(Vector3 pos, Camera nguiCam) {
        // A null camera gives false without casting a ray.
        if (nguiCam != null)
        {
            Ray ray = nguiCam.ScreenPointToRay(pos);
            RaycastHit hitInfo;
            if (Physics.Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, (1 << LayerMask.NameToLayer("NGUI")) + (1 << LayerMask.NameToLayer("ViewCubeNGUI"))))
            {
                return true;
            }
        }
        return false;
	}

}
