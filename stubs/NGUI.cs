// Stand-in for the NGUI kit: only the members this project calls.
using UnityEngine;

public static class NGUITools
{
	// The camera whose culling mask holds the layer.
	public static Camera FindCameraForLayer(int pLayer)
	{
		foreach (GameObject tObject in Engine.mObjects)
		{
			Camera tCamera = tObject.GetComponent<Camera>();
			if (tCamera != null && (tCamera.cullingMask & (1 << pLayer)) != 0)
			{
				return tCamera;
			}
		}
		return null;
	}
}

public class UIPlaySound : MonoBehaviour
{
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}
