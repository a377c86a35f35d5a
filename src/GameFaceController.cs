/*
 * Drives a one-shot restyling of the dressed character's face from the selected face preset. A
 * per-frame state machine waits for a change request, asks the dress controller to load the
 * preset's dress items, and polls until they are ready. Once they are, it applies the items, finds
 * the hair, face, body, eyelash and eye-color renderers by category, and applies the skin color
 * and morph percentages. It also writes matching slider positions back into the shared game data.
 * Finally it raises a static event and moves to Playing. A single shared instance lives across
 * scene loads.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

using TallenorCommon;
using TallenorCommon.DressOrganization;

public class GameFaceController : MonoBehaviour
{
    #region 衣著解算 

    /// <summary>
    /// Both references are fetched in Start and fetched again on every WaitUpDate pass, so they
    /// track whatever shared instances exist when an update starts.
    /// </summary>
    private TallenorDressController mDressController;
    private GameData mData;

    /// <summary>
    /// 髮色 <see cref="mHairColor"/>
    /// </summary>
    private SkinnedMeshRenderer mHairSkinRenderer;
    private Color mHairColor;

    /// <summary>
    /// 膚色 <see cref="mFaceColor"/>
    /// </summary>
    private SkinnedMeshRenderer mFaceSkinRenderer;
    private Color mFaceColor;

    /// <summary>
    /// 身體色 <see cref="mBodyColor"/>
    /// </summary>
    private SkinnedMeshRenderer mBodySkinRenderer;
    private Color mBodyColor;


    // 修改臉部.
    private MegaMorph mMegaMorph;
    private MegaMorph mEyelashMorph;
    private MegaMorph mEyecolorMorph;
    /// <summary>
    /// Set only while changeFace runs, so the WaitLoadAssets branch does not start a second restyle
    /// while one is in progress.
    /// </summary>
    private bool isUpdateDress;

    /// <summary>
    /// Static, so subscribers need no instance reference; it fires at the end of each changeFace,
    /// while mPlayStatus is still WaitLoadAssets.
    /// </summary>
    public static event Action ChangeFaceEnd;

    /// <summary>
    /// The first instance to wake claims this slot; later instances remove themselves in Awake.
    /// </summary>
    private static GameFaceController mSharedController = null;
    public static GameFaceController SharedController { get { return mSharedController; } }

    public enum PlayStatus
    {
        None,
        WaitUpDate,
        WaitLoadAssets,
        Playing,
    }
    /// <summary>
    /// None and Playing are idle states for Update; only WaitUpDate and WaitLoadAssets do work.
    /// </summary>
    public PlayStatus mPlayStatus = PlayStatus.None;

    #endregion

    private SelectFaceModes mSelectFaceMode;
    /// <summary>
    /// Reading never returns null, because an empty preset is created on first access.
    /// </summary>
    public SelectFaceModes SelectFaceMode
    {
        get
        {
            if (this.mSelectFaceMode == null)
            {
                this.mSelectFaceMode = new SelectFaceModes();
            }

            return this.mSelectFaceMode;
        }

        set
        {
            // Assigning a value that differs by != queues a restyle, but Update then replaces the
            // field with the data's preset for SelectedFaceType, so the assigned object itself is
            // not the one applied.
            if (this.mSelectFaceMode != value)
            {
                this.mSelectFaceMode = value;
                this.mPlayStatus = PlayStatus.WaitUpDate;
            }
        }
    }

    #region Unity 框架.
    void Awake()
    {
        // If a shared instance already exists, only this component is destroyed and its GameObject
        // stays.
        if (mSharedController != null)
        {
            Destroy(this);
            return;
        }

        // Keeps the component across scene loads so the shared reference stays valid.
        DontDestroyOnLoad(this);

        mSharedController = this;
    }

    void Start()
    {
        // 初始爲了後續找值，等待更新髮膚系數.
        this.mDressController = TallenorDressController.SharedController;
        this.mData = GameData.SharedData;
    }

    void Update()
    {
        switch (this.mPlayStatus)
        {
            // Step one: take the preset for the currently selected face type and start preparing
            // its dress items, then wait for them on later frames.
            case PlayStatus.WaitUpDate:
                this.mDressController = TallenorDressController.SharedController;
                this.mData = GameData.SharedData;

                this.mSelectFaceMode = this.mData.SelectFaceModes(this.mData.SelectedFaceType);

                this.mDressController.PrepareDesignStyleItems(this.mSelectFaceMode.designDresses);

                this.mPlayStatus = PlayStatus.WaitLoadAssets;
                break;

            case PlayStatus.WaitLoadAssets:
                // Polled once per frame until every item queued by PrepareDesignStyleItems reports
                // ready.
                if (!this.mDressController.AllWillAddedStyleItemsIsReady)
                {
                    return;
                }

                if (!this.isUpdateDress)
                {
                    // The dressed items have to be applied before changeFace, because changeFace
                    // looks up their renderers among the currently dressed items.
                    this.mDressController.UpdateStyleItems(false, false, true);
                    this.changeFace();
                }
                break;
        }
    }

    /// <summary>
    /// 變更臉部參數.
    /// </summary>
    private void changeFace()
    {
        // Raised for the whole method and cleared at the end, together with the switch to Playing.
        this.isUpdateDress = true;

        // 變更頭髮顏色.
        this.mHairSkinRenderer = this.FindCurDressedStyleMeshRenderer("hair");
        if (mHairSkinRenderer != null)
        {
            // Reading the material's current color first lets the later skin-color step replace
            // only r, g and b, so the material's alpha is kept.
            this.mHairColor = this.mHairSkinRenderer.material.color;
        }

        // 變更臉部顏色.
        this.mFaceSkinRenderer = this.FindCurDressedStyleMeshRenderer("face");
        // A missing face or body item leaves its renderer null; the null tests further down skip it.
        if (this.mFaceSkinRenderer != null)
        {
            this.mFaceColor = this.mFaceSkinRenderer.material.color;

            this.mMegaMorph = mFaceSkinRenderer.gameObject.GetComponent<MegaMorph>();
        }

        // 變更身體顏色.
        this.mBodySkinRenderer = this.FindCurDressedStyleMeshRenderer("body");
        if (this.mBodySkinRenderer != null)
        {
            this.mBodyColor = this.mBodySkinRenderer.material.color;
        }

        // 變更睫毛.
        SkinnedMeshRenderer mEyelashRenderer = this.FindCurDressedStyleMeshRenderer("eyelash");
        // The eyelash and eye-color renderers are used without a null check, so these categories
        // are expected to be dressed.
        this.mEyelashMorph = mEyelashRenderer.gameObject.GetComponent<MegaMorph>();

        // 變更瞳色與形狀.
        SkinnedMeshRenderer mEyecolorRenderer = this.FindCurDressedStyleMeshRenderer("eyecolor");
        this.mEyecolorMorph = mEyecolorRenderer.gameObject.GetComponent<MegaMorph>();

        // 變更膚色.
        if (this.mFaceSkinRenderer != null)
        {
            // Preset channels are divided by 255 into Unity's 0–1 range, e.g. a channel of 204
            // gives 0.8.
            this.mFaceColor.r = (float)this.mSelectFaceMode.skinColor.colorValue.r / 255;
            this.mFaceColor.g = (float)this.mSelectFaceMode.skinColor.colorValue.g / 255;
            this.mFaceColor.b = (float)this.mSelectFaceMode.skinColor.colorValue.b / 255;

            this.mFaceSkinRenderer.material.color = this.mFaceColor;
        }

        // 變更身體色.
        if (this.mBodySkinRenderer != null)
        {
            this.mBodyColor.r = (float)SelectFaceMode.skinColor.colorValue.r / 255;
            this.mBodyColor.g = (float)this.mSelectFaceMode.skinColor.colorValue.g / 255;
            this.mBodyColor.b = (float)this.mSelectFaceMode.skinColor.colorValue.b / 255;

            this.mBodySkinRenderer.material.color = this.mBodyColor;
        }
        else
        {
            Debug.LogWarning("mBodySkinRenderer is null");
        }

        // 變更 UI 值.
        for (int i = 0; i < this.mData.mUisliderValue.Length; i++)
        {
            // Slider 0 is left unchanged, slider 1 takes the skin progress value directly, and
            // sliders 2 and up are derived from the morph pairs; any index above 10 gets the 0.5
            // default.
            if (i == 0)
            {
                continue;
            }
            else if (i == 1)
            {
                this.mData.mUisliderValue[i] = this.mSelectFaceMode.skinColor.progressValue;
            }
            else
            {
                this.mData.mUisliderValue[i] = this.ChangeProgressBarValue(i, this.mSelectFaceMode);
            }
        }

        //±作用
        if (this.mMegaMorph != null)
        {
            // Face morph channels 0–17 take the preset's paired values in a fixed order, two
            // channels for each feature axis.
            this.mMegaMorph.SetPercent(0, this.mSelectFaceMode.faceBig);
            this.mMegaMorph.SetPercent(1, this.mSelectFaceMode.faceLitte);
            this.mMegaMorph.SetPercent(2, this.mSelectFaceMode.eyeUp);
            this.mMegaMorph.SetPercent(3, this.mSelectFaceMode.eyeDown);
            this.mMegaMorph.SetPercent(4, this.mSelectFaceMode.eyeWidth);
            this.mMegaMorph.SetPercent(5, this.mSelectFaceMode.eyeNarrow);
            this.mMegaMorph.SetPercent(6, this.mSelectFaceMode.noseDown);
            this.mMegaMorph.SetPercent(7, this.mSelectFaceMode.noseUp);
            this.mMegaMorph.SetPercent(8, this.mSelectFaceMode.noseWidth);
            this.mMegaMorph.SetPercent(9, this.mSelectFaceMode.noseNarrow);
            this.mMegaMorph.SetPercent(10, this.mSelectFaceMode.noseHigh);
            this.mMegaMorph.SetPercent(11, this.mSelectFaceMode.noseLow);
            this.mMegaMorph.SetPercent(12, this.mSelectFaceMode.mouthThick);
            this.mMegaMorph.SetPercent(13, this.mSelectFaceMode.mouthThin);
            this.mMegaMorph.SetPercent(14, this.mSelectFaceMode.mouthWidth);
            this.mMegaMorph.SetPercent(15, this.mSelectFaceMode.mouthNarrow);
            this.mMegaMorph.SetPercent(16, this.mSelectFaceMode.chinLong);
            this.mMegaMorph.SetPercent(17, this.mSelectFaceMode.chinShort);
        }

        //改變眼型
        this.mEyecolorMorph.SetPercent(0, this.mSelectFaceMode.eyeUp);
        this.mEyecolorMorph.SetPercent(1, this.mSelectFaceMode.eyeDown);
        this.mEyecolorMorph.SetPercent(2, this.mSelectFaceMode.eyeWidth);
        this.mEyecolorMorph.SetPercent(3, this.mSelectFaceMode.eyeNarrow);

        // The eyelash morph gets the same four eye values on channels 0–3 as the eye-color morph
        // above, so both follow the face's eye settings.
        this.mEyelashMorph.SetPercent(0, this.mSelectFaceMode.eyeUp);
        this.mEyelashMorph.SetPercent(1, this.mSelectFaceMode.eyeDown);
        this.mEyelashMorph.SetPercent(2, this.mSelectFaceMode.eyeWidth);
        this.mEyelashMorph.SetPercent(3, this.mSelectFaceMode.eyeNarrow);

        if (ChangeFaceEnd != null)
        {
            ChangeFaceEnd();
        }

        this.isUpdateDress = false;
        // Returns Update to idle until the next change request sets WaitUpDate.
        this.mPlayStatus = PlayStatus.Playing;
    }

    

    /// <summary>
    /// 找出目前佩戴中的，具體髮膚風格.
    /// </summary>
    /// <param name="categoryName"></param>
    /// <returns></returns>
    private SkinnedMeshRenderer FindCurDressedStyleMeshRenderer(string categoryName)
    {
        // A null or empty category matches nothing.
        if (String.IsNullOrEmpty(categoryName))
        {
            return null;
        }

        // The first dressed renderer in dictionary enumeration order whose item category matches
        // case-insensitively is returned; later matches are ignored.
        foreach (KeyValuePair<string, SkinnedMeshRenderer> kvp in this.mDressController.mDressedSytleItemLinkedRenderers)
        {
            SkinnedMeshRenderer mTar = kvp.Value;

            if (mTar != null)
            {
                TallenorDressStyleCategoryItemData mDressStyleComponent
                    = this.mDressController.GetDressStyleCategoryItemData(mTar.gameObject);

                // Renderers with no category item data are skipped rather than compared.
                if (mDressStyleComponent != null
                    &&
                    mDressStyleComponent.StyleItemInfo.category.Equals(categoryName, StringComparison.OrdinalIgnoreCase)

                    )
                {
                    return mTar;
                }
            }
        }

        return null;
    }


    /// <param name="pGameChangeFaceIndex">設定的項目編號.</param>
    private float ChangeProgressBarValue(int pGameChangeFaceIndex, SelectFaceModes pSelectFaceMode)
    {
        // Indexes with no case below fall through to the slider midpoint 0.5.
        float progressValue = 0.5f;
        switch (pGameChangeFaceIndex)
        {
            case 0:
                // 頭髮顏色
                progressValue = pSelectFaceMode.hairColor.progressValue;
                break;

            case 1:
                // 膚色
                progressValue = pSelectFaceMode.skinColor.progressValue;
                break;

            case 2:
                // 臉型 左右.
                progressValue = this.GetProgressBarValue(pSelectFaceMode.faceBig, pSelectFaceMode.faceLitte);
                break;

            case 3:
                // 眼睛 上下.
                progressValue = this.GetProgressBarValue(pSelectFaceMode.eyeUp, pSelectFaceMode.eyeDown);
                break;

            case 4:
                // 眼睛 左右.
                progressValue = this.GetProgressBarValue(pSelectFaceMode.eyeWidth, pSelectFaceMode.eyeNarrow);
                break;

            case 5:
                // 鼻子 上下
                progressValue = this.GetProgressBarValue(pSelectFaceMode.noseDown, pSelectFaceMode.noseUp);
                break;

            case 6:
                // 鼻子 寬度.
                progressValue = this.GetProgressBarValue(pSelectFaceMode.noseWidth, pSelectFaceMode.noseNarrow);
                break;

            case 7:
                // 鼻子 高度.
                progressValue = this.GetProgressBarValue(pSelectFaceMode.noseHigh, pSelectFaceMode.noseLow);
                break;

            case 8:
                // 嘴型 厚度
                progressValue = this.GetProgressBarValue(pSelectFaceMode.mouthThick, pSelectFaceMode.mouthThin);
                break;

            case 9:
                // 嘴型 寬度
                progressValue = this.GetProgressBarValue(pSelectFaceMode.mouthWidth, pSelectFaceMode.mouthNarrow);
                break;

            case 10:
                // 下巴 長度
                progressValue = this.GetProgressBarValue(pSelectFaceMode.chinLong, pSelectFaceMode.chinShort);
                break;


            default:
                break;
        }

        return progressValue;
    }



    /// <summary>
    /// Turns a pair of opposing morph values into a 0–1 slider position. A nonzero first argument
    /// moves below the 0.5 midpoint: 40 gives 0.5 − 40/200 = 0.3. Otherwise the second argument
    /// maps from −100..100 onto 0..1: 40 gives (40 + 100)/200 = 0.7.
    /// </summary>
    private float GetProgressBarValue(float pLittleValue, float pBigValue)
    {
        float progressValue;

        // The first argument takes precedence, so the second is only used when the first is
        // exactly zero.
        if (pLittleValue != 0)
        {
            progressValue = 0.5f - (pLittleValue / 200);
        }
        else
        {
            progressValue = (pBigValue + 100) / 200f;
        }

        // The result is clamped to the slider range. For example, a first argument of 300 gives
        // −1.0, which returns 0.
        if (progressValue > 1f)
        {
            return 1f;
        }
        if (progressValue < 0f)
        {
            return 0f;
        }

        return progressValue;
    }

    #endregion
}
