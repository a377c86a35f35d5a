using UnityEngine;

public class GameMainController : MonoBehaviour
{
	private static GameMainController mSharedController = null;
	public static GameMainController SharedController { get { return mSharedController; } }

	// Covers the screen while a popup is up.
	public GameObject ScreenMask;

	void Awake()
	{
		mSharedController = this;
	}

	public void ShowScreenMask(bool pShow)
	{
		this.ScreenMask.SetActive(pShow);
	}
}
