/*
 * Shows the currently chosen face sprite and, when clicked, opens a popup for picking another
 * face. Start maps the button's world position through screen space into the popup layer's camera,
 * so the popup can grow out of the button and shrink back into it. The show coroutine spawns the
 * popup, wires its child buttons, then waits until the hide coroutine clears the showing flag.
 * After that it unwires the buttons, drops the screen mask, raises onSelectFacePopupFinished and
 * destroys the popup. Picking a face stores it in the shared game data, refreshes the sprite and
 * face mode, and resets the slider values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TallenorCommon.GlobalCommon;

public class GameUISelectFaceButton : GameUISpriteIDButton
{
	public delegate void OnSelectFacePopupFinished();
    public event OnSelectFacePopupFinished onSelectFacePopupFinished;

	public GameObject PopupSelectFace;

	GameMainController mMainController;
	GameData mData;

	Transform mSelectFaceTrans;

	GameObject mSelectFacePopupObject;
    bool mSelectFacePopupIsShowing = false;

    float mTweenTime = 0.3f;

	Vector3 mPopupOriginPosition;				//顯示選擇臉的起始位置

	Dictionary<GameSelectFaceType,string> mFaceTypeSpriteNames;

    bool mHasSelectFace = false;
    // Use this for initialization
    void Start()
    {
		onWidgetClicked += OnClickButton;

		mMainController = GameMainController.SharedController;
		mData = GameData.SharedData;

		mSelectFaceTrans = GameObject.FindGameObjectWithTag("SelectFace").transform;

		// The button and the popup may be drawn by different cameras, so the position goes world
		// to screen with one camera and screen to world with the other.
		Camera fromCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		Vector3 originPosition = fromCamera.WorldToScreenPoint(transform.position);

		Camera toCamera = NGUITools.FindCameraForLayer(mSelectFaceTrans.gameObject.layer);
		mPopupOriginPosition = toCamera.ScreenToWorldPoint(originPosition);

		mFaceTypeSpriteNames = new Dictionary<GameSelectFaceType, string>();
		mFaceTypeSpriteNames.Add(GameSelectFaceType.Face1, "header_001");
		mFaceTypeSpriteNames.Add(GameSelectFaceType.Face2, "header_002");
		mFaceTypeSpriteNames.Add(GameSelectFaceType.Face3, "header_003");
		mFaceTypeSpriteNames.Add(GameSelectFaceType.Face4, "header_004");

		UpdateFaceSprite();
    }

    // Update is called once per frame
    void Update()
    {
    }

	void OnClickButton(TallenorUIWidget<TallenorUISpriteButtonData> pButton)
	{
		ShowSelectFacePopup();
    }

	public void ShowSelectFacePopup()
	{
		StartCoroutine(StartShowSelectFacePopup());
	}

    public void HideSelectFacePopup(float pDelay = 0)
	{
		StartCoroutine(StartHideSelectFacePopup(pDelay));
	}

    /// <summary>
    /// Returns true when it consumed the back event by closing an open popup, and false so the
    /// caller can handle the event itself.
    /// </summary>
    public bool ProcessBackEvent()
    {
        if ( mSelectFacePopupIsShowing )
        {
            HideSelectFacePopup();
            return true;
        }
        else
        {
            return false;
        }
    }

    public IEnumerator UpdateCharacterInfo()
    {
        // The selected face's mode is applied to the face controller at the end of the frame in
        // which it was read.
        yield return new WaitForEndOfFrame();
        GameSelectFaceType faceType = mData.SelectedFaceType;

        GameFaceController.SharedController.SelectFaceMode = mData.SelectFaceModes(faceType);
    }

	IEnumerator StartShowSelectFacePopup()
	{
        // A second click while a popup is open or still tweening does nothing, so only one popup
        // exists at a time.
        if (mSelectFacePopupIsShowing)  {
            yield break;
        }

        mSelectFacePopupIsShowing = true;

        mMainController.ShowScreenMask(true);

        // Allows exactly one face pick per opening of the popup.
        mHasSelectFace = false;
        mSelectFacePopupObject = TallenorGlobalDefs.AddChild(mSelectFaceTrans.gameObject, PopupSelectFace);

        // The popup starts at zero scale on the button, so the scale and move tweens make it
        // expand outward from there.
        mSelectFacePopupObject.transform.localScale = Vector3.zero;
        mSelectFacePopupObject.transform.position = mPopupOriginPosition;

        // Popup button sounds follow the music setting.
        bool tSound = TallenorGlobalDefs.Settings_MusicIsOn;
        UIPlaySound[] tButtonUIPlaySounds = mSelectFacePopupObject.GetComponentsInChildren<UIPlaySound>();
        foreach (UIPlaySound tUIPlaySound in tButtonUIPlaySounds)
        {
            tUIPlaySound.enabled = tSound;
        }

        GameUISpriteIDButton[] buttons = mSelectFacePopupObject.GetComponentsInChildren<GameUISpriteIDButton>();

        foreach (GameUISpriteIDButton button in buttons)
        {
            button.onWidgetClicked += OnSpriteButtonClicked;
            button.onWidgetPressed += OnSpriteButtonPressed;
        }

        UpdateSelectFaceState(mData.SelectedFaceType);

        // This is the negated local position of the SelectFace transform, which cancels that
        // parent's own offset when the popup is moved in local space.
        Vector3 targetPos = new Vector3(-mSelectFaceTrans.localPosition.x, -mSelectFaceTrans.localPosition.y, 0);

        iTween.ScaleTo(mSelectFacePopupObject, Vector3.one, mTweenTime);
        iTween.MoveTo(mSelectFacePopupObject, iTween.Hash("position", targetPos, "islocal", true, "time", mTweenTime, "easetype", iTween.EaseType.easeOutSine));

        yield return new WaitForSeconds(mTweenTime);

        // The showing flag is cleared only after the shrink tween finishes, so the cleanup below
        // runs once the popup has visibly closed.
        while (mSelectFacePopupIsShowing)
        {
            yield return new WaitForEndOfFrame();
        }

        foreach (GameUISpriteIDButton button in buttons)
        {
            button.onWidgetClicked -= OnSpriteButtonClicked;
            button.onWidgetPressed -= OnSpriteButtonPressed;
        }

		mMainController.ShowScreenMask(false);

        if (onSelectFacePopupFinished != null)
        {
            onSelectFacePopupFinished();
        }

		Destroy(mSelectFacePopupObject);
    }

	IEnumerator StartHideSelectFacePopup(float pDelay)
	{
        if (pDelay > 0)
        {
            yield return new WaitForSeconds(pDelay);
        }

		// With no popup there is nothing to hide, and the showing flag is left as it is.
		if (mSelectFacePopupObject == null)
        {
			yield break;
		}

		iTween.ScaleTo(mSelectFacePopupObject, Vector3.zero, mTweenTime);
		// There is no islocal option here, so this moves in world space, which matches how
		// mPopupOriginPosition was computed.
		iTween.MoveTo(mSelectFacePopupObject, iTween.Hash("position", mPopupOriginPosition, "time", mTweenTime, "easetype", iTween.EaseType.easeOutSine));
		
        yield return new WaitForSeconds(mTweenTime);

		mSelectFacePopupIsShowing = false;
	}

	void UpdateFaceSprite()
	{
		// The selected face type must be one of the four keys added in Start, or the dictionary
		// indexer throws.
		target.spriteName = mFaceTypeSpriteNames[mData.SelectedFaceType];
	}

    void OnSpriteButtonClicked(TallenorUIWidget<TallenorUISpriteButtonData> pButton)
    {
        // Every clicked popup button is expected to implement IGameUIButtonIdentifier.
        IGameUIButtonIdentifier buttonIdentifier = (IGameUIButtonIdentifier)pButton;

        switch (buttonIdentifier.ButtonId)
        {
            case GameButtonId.Common_Close:
                HideSelectFacePopup();
                break;

            case GameButtonId.SelectFace:
                // Further face clicks are ignored during the delayed hide, so the selection cannot
                // change twice.
                if ( mHasSelectFace )
                {
                    return;
                }
                
                mHasSelectFace = true;

                SelectFaceButton faceButton = pButton.GetComponent<SelectFaceButton>();
                UpdateSelectFaceState(faceButton.gameSelectFaceType);

                mData.SelectedFaceType = faceButton.gameSelectFaceType;
                
                StartCoroutine( UpdateCharacterInfo() );
                UpdateFaceSprite();

				// Every slider value goes back to the midpoint 0.5 for the new face.
				for (int i = 0; i < mData.mUisliderValue.Length; i++)
				{
					mData.mUisliderValue[i] = 0.5f;
				}

                // The 0.3 s delay lets the new selection highlight show before the popup shrinks.
                HideSelectFacePopup(0.3f);
                break;
        }
    }

    void OnSpriteButtonPressed(TallenorUIWidget<TallenorUISpriteButtonData> pButton, bool pIsDown)
    {
        // Mirrors the press state onto the button.
        pButton.Pressed = pIsDown;
    }

    /// <summary>
    /// Marks only the button matching pType as selected and clears the rest; does nothing when no
    /// popup exists.
    /// </summary>
    void UpdateSelectFaceState( GameSelectFaceType pType )
    {
        if (mSelectFacePopupObject == null)
        {
            return;
        }

        SelectFaceButton[] buttons = mSelectFacePopupObject.GetComponentsInChildren<SelectFaceButton>();

        foreach (SelectFaceButton button in buttons)
        {
            if (button.gameSelectFaceType == pType)
            {
                button.Selected = true;
            }
            else
            {
                button.Selected = false;
            }
        }
    }
}
