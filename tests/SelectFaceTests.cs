using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

using TallenorCommon.DressOrganization;
using TallenorCommon.GlobalCommon;

// One class, so that no two tests share the engine's static state at once.
public class SelectFaceTests
{
	GameUISelectFaceButton mButton;
	GameData mData = GameData.SharedData;
	int mFinished;

	public SelectFaceTests()
	{
		Engine.Reset();
		this.mData.SelectedFaceType = GameSelectFaceType.Face2;
		TallenorGlobalDefs.Settings_MusicIsOn = true;
		this.mButton = Program.BuildScene();
		this.mButton.onSelectFacePopupFinished += delegate { this.mFinished++; };
		Engine.RunFrames(1);
	}

	GameObject Popup()
	{
		GameUISpriteIDButton tClose = Program.FindPopupButton("Close");
		return tClose == null ? null : tClose.transform.parent.gameObject;
	}

	bool MaskShown()
	{
		return GameMainController.SharedController.ScreenMask.activeSelf;
	}

	[Fact]
	public void ButtonShowsTheCurrentFaceAtStart()
	{
		Assert.Equal("header_002", this.mButton.target.spriteName);
	}

	[Fact]
	public void TapOpensOnePopupThatGrowsIntoPlace()
	{
		TallenorGlobalDefs.Settings_MusicIsOn = false;
		Program.Tap(this.mButton);
		GameObject tPopup = this.Popup();

		Assert.True(this.MaskShown());
		Assert.Equal(Vector3.zero, tPopup.transform.localScale);
		Assert.Equal(-2.4, tPopup.transform.position.x, 3);
		Assert.Equal(1.2, tPopup.transform.position.y, 3);
		Assert.True(((SelectFaceButton)Program.FindPopupButton("Face2")).Selected);
		Assert.False(((SelectFaceButton)Program.FindPopupButton("Face1")).Selected);
		Assert.All(tPopup.GetComponentsInChildren<UIPlaySound>(), delegate(UIPlaySound pSound) { Assert.False(pSound.enabled); });

		GameUISpriteIDButton tFace = Program.FindPopupButton("Face3");
		tFace.gameObject.SendMessage("OnPress", true);
		Assert.True(tFace.Pressed);
		tFace.gameObject.SendMessage("OnPress", false);
		Assert.False(tFace.Pressed);

		Engine.RunFrames(30);
		Program.Tap(this.mButton);
		Engine.RunFrames(30);
		Assert.Equal(Vector3.one, tPopup.transform.localScale);
		Assert.Equal(Vector3.zero, tPopup.transform.position);
		Assert.Single(GameObject.FindGameObjectWithTag("SelectFace").GetComponentsInChildren<GameUISpriteIDButton>(), delegate(GameUISpriteIDButton pButton) { return pButton.gameObject.name == "Close"; });
	}

	[Fact]
	public void CloseAndBackShrinkAndDestroyThePopup()
	{
		Assert.False(this.mButton.ProcessBackEvent());

		Program.Tap(this.mButton);
		GameObject tPopup = this.Popup();
		Program.Tap(Program.FindPopupButton("Close"));
		Engine.RunFrames(60);
		Assert.True(tPopup == null);
		Assert.False(this.MaskShown());
		Assert.Equal(1, this.mFinished);

		Program.Tap(this.mButton);
		Engine.RunFrames(30);
		Assert.True(this.mButton.ProcessBackEvent());
		Engine.RunFrames(10);
		Assert.InRange(this.Popup().transform.localScale.x, 0.01f, 0.99f);
		Engine.RunFrames(30);
		Assert.Null(this.Popup());
		Assert.Equal(2, this.mFinished);
	}

	[Fact]
	public void PickingAFaceDressesTheCharacterWithItsPreset()
	{
		this.Pick("Face1", null);
		int tEnds = 0;
		Action tCount = delegate { tEnds++; };
		GameFaceController.ChangeFaceEnd += tCount;
		try
		{
			this.Pick("Face3", "Face4");
		}
		finally
		{
			GameFaceController.ChangeFaceEnd -= tCount;
		}
		Assert.Equal(1, tEnds);

		SelectFaceModes tPreset = this.mData.SelectFaceModes(GameSelectFaceType.Face3);
		TallenorDressController tDress = TallenorDressController.SharedController;
		Assert.Equivalent(tPreset.designDresses, tDress.mDressedSytleItemLinkedRenderers.Keys);
		Assert.Equal(5, tDress.GetComponentsInChildren<MegaMorph>().Length);

		foreach (string tItem in new string[] { "face_003", "body_003" })
		{
			Color tColor = tDress.mDressedSytleItemLinkedRenderers[tItem].material.color;
			Assert.Equal(new float[] { 0.8f, 0.6f, 0.4f, 1 }, new float[] { tColor.r, tColor.g, tColor.b, tColor.a });
		}
		Assert.Equal(1, tDress.StyleItemPrefabs[0].GetComponent<SkinnedMeshRenderer>().material.color.r);

		// 2: first value 40; 3: first zero, second 60; 4 and 5: past 100, clamped to 0 and 1.
		float[] tSliders = { 0.5f, 0.6f, 0.3f, 0.8f, 0, 1, 0.5f, 0.5f, 0.5f, 0.375f, 0.425f };
		for (int i = 0; i < tSliders.Length; i++)
		{
			Assert.Equal(tSliders[i], this.mData.mUisliderValue[i], 4);
		}

		MegaMorph tFace = tDress.mDressedSytleItemLinkedRenderers["face_003"].GetComponent<MegaMorph>();
		Assert.Equal(40, tFace.GetPercent(0));
		Assert.Equal(150, tFace.GetPercent(7));
		Assert.Equal(15, tFace.GetPercent(16));
		foreach (string tItem in new string[] { "eyelash_003", "eyecolor_003" })
		{
			MegaMorph tEye = tDress.mDressedSytleItemLinkedRenderers[tItem].GetComponent<MegaMorph>();
			Assert.Equal(60, tEye.GetPercent(1));
			Assert.Equal(300, tEye.GetPercent(2));
		}

		// With no face or body item to dress, the rest of the preset is still applied.
		tDress.UpdateStyleItems(true, false, false);
		tDress.StyleItemPrefabs = Array.FindAll(tDress.StyleItemPrefabs, delegate(GameObject pPrefab) { return !pPrefab.name.StartsWith("face") && !pPrefab.name.StartsWith("body"); });
		this.Pick("Face4", null);
		Assert.Equal(0.9f, this.mData.mUisliderValue[1]);
		Assert.Equal(20, tDress.mDressedSytleItemLinkedRenderers["eyelash_004"].GetComponent<MegaMorph>().GetPercent(0));
		Assert.Equal(GameFaceController.PlayStatus.Playing, GameFaceController.SharedController.mPlayStatus);
	}

	// Taps the face, then pSecondFace while the popup closes, and waits for the face to be applied.
	void Pick(string pFace, string pSecondFace)
	{
		Program.Tap(this.mButton);
		Engine.RunFrames(30);
		this.mData.mUisliderValue[0] = 0.9f;
		Program.Tap(Program.FindPopupButton(pFace));
		Assert.Equal(pFace, this.mData.SelectedFaceType.ToString());
		Assert.Equal("header_00" + pFace[4], this.mButton.target.spriteName);
		Assert.Equal(0.5f, this.mData.mUisliderValue[0]);
		Assert.True(((SelectFaceButton)Program.FindPopupButton(pFace)).Selected);
		if (pSecondFace != null)
		{
			Program.Tap(Program.FindPopupButton(pSecondFace));
			Assert.Equal(pFace, this.mData.SelectedFaceType.ToString());
		}
		Engine.RunFrames(120);
		Assert.Null(this.Popup());
	}

	[Fact]
	public void DressControllerTakesOffHidesAndDropsUnknownItems()
	{
		TallenorDressController tDress = TallenorDressController.SharedController;
		tDress.PrepareDesignStyleItems(new string[] { "hair_001", "wig_009" });
		Engine.RunFrames(2);
		Assert.True(tDress.AllWillAddedStyleItemsIsReady);
		tDress.UpdateStyleItems(false, true, false);
		SkinnedMeshRenderer tHair = tDress.mDressedSytleItemLinkedRenderers["hair_001"];
		Assert.Single(tDress.mDressedSytleItemLinkedRenderers);
		Assert.False(tHair.gameObject.activeSelf);

		tDress.PrepareDesignStyleItems(new string[] { "face_001" });
		Engine.RunFrames(1);
		tDress.UpdateStyleItems(true, false, false);
		Assert.True(tHair == null);
		Assert.Equal(new string[] { "face_001" }, tDress.mDressedSytleItemLinkedRenderers.Keys);
		Assert.True(tDress.mDressedSytleItemLinkedRenderers["face_001"].gameObject.activeSelf);
	}
}
