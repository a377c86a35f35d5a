// Does Unity's part for the select-face screen: builds the scene as Unity would load it, delivers
// the taps that NGUI would send, runs the frame loop and prints what the screen would show.
using System;
using System.Collections.Generic;
using UnityEngine;

using TallenorCommon.DressOrganization;

public static class Program
{
	const int ButtonLayer = 8;
	const int PopupLayer = 9;

	/// <summary>
	/// Builds the scene: its objects are the placeholders of the scene and art files. Returns the
	/// select-face button.
	/// </summary>
	public static GameUISelectFaceButton BuildScene()
	{
		AddCamera(ButtonLayer, 5);
		AddCamera(PopupLayer, 3);

		GameObject tPopupParent = new GameObject("SelectFaceRoot");
		tPopupParent.tag = "SelectFace";
		tPopupParent.layer = PopupLayer;
		tPopupParent.transform.localPosition = new Vector3(1, -0.5f, 0);

		GameObject tMask = new GameObject("ScreenMask");
		tMask.SetActive(false);
		new GameObject("GameMain").AddComponent<GameMainController>().ScreenMask = tMask;

		GameObject tCharacter = new GameObject("Character");
		List<GameObject> tItems = new List<GameObject>();
		foreach (GameSelectFaceType tType in Enum.GetValues(typeof(GameSelectFaceType)))
		{
			foreach (string tName in GameData.SharedData.SelectFaceModes(tType).designDresses)
			{
				GameObject tItem = new GameObject(tName);
				tItem.AddComponent<SkinnedMeshRenderer>();
				tItem.AddComponent<TallenorDressStyleCategoryItemData>().StyleItemInfo = new TallenorDressStyleItemInfo { category = tName.Split('_')[0] };
				tItem.AddComponent<MegaMorph>();
				tItems.Add(tItem);
			}
		}
		tCharacter.AddComponent<TallenorDressController>().StyleItemPrefabs = tItems.ToArray();
		tCharacter.AddComponent<GameFaceController>();

		GameObject tPopup = new GameObject("PopupSelectFace");
		AddPopupButton<GameUISpriteIDButton>(tPopup, "Close").ButtonId = GameButtonId.Common_Close;
		foreach (GameSelectFaceType tType in Enum.GetValues(typeof(GameSelectFaceType)))
		{
			SelectFaceButton tFaceButton = AddPopupButton<SelectFaceButton>(tPopup, tType.ToString());
			tFaceButton.ButtonId = GameButtonId.SelectFace;
			tFaceButton.gameSelectFaceType = tType;
		}

		GameObject tButtonObject = new GameObject("SelectFaceButton");
		tButtonObject.layer = ButtonLayer;
		tButtonObject.transform.localPosition = new Vector3(-4, 2, 0);
		GameUISelectFaceButton tButton = tButtonObject.AddComponent<GameUISelectFaceButton>();
		tButton.target = tButtonObject.AddComponent<UISprite>();
		tButton.PopupSelectFace = tPopup;
		return tButton;
	}

	static void AddCamera(int pLayer, float pSize)
	{
		Camera tCamera = new GameObject("Camera" + pLayer).AddComponent<Camera>();
		tCamera.cullingMask = 1 << pLayer;
		tCamera.orthographicSize = pSize;
	}

	static T AddPopupButton<T>(GameObject pPopup, string pName) where T : GameUISpriteIDButton, new()
	{
		GameObject tObject = new GameObject(pName);
		tObject.transform.parent = pPopup.transform;
		tObject.AddComponent<UIPlaySound>();
		return tObject.AddComponent<T>();
	}

	/// <summary>
	/// Taps an object as NGUI does: press, release, click.
	/// </summary>
	public static void Tap(Component pButton)
	{
		pButton.gameObject.SendMessage("OnPress", true);
		pButton.gameObject.SendMessage("OnPress", false);
		pButton.gameObject.SendMessage("OnClick");
	}

	/// <summary>
	/// The open popup's button for the face or Close; null when no popup is up.
	/// </summary>
	public static GameUISpriteIDButton FindPopupButton(string pName)
	{
		foreach (GameUISpriteIDButton tButton in GameObject.FindGameObjectWithTag("SelectFace").GetComponentsInChildren<GameUISpriteIDButton>())
		{
			if (tButton.gameObject.name == pName)
			{
				return tButton;
			}
		}
		return null;
	}

	public static void Main(string[] pArgs)
	{
		GameUISelectFaceButton tButton = BuildScene();
		GameFaceController.ChangeFaceEnd += delegate { Console.WriteLine("ChangeFaceEnd"); };
		tButton.onSelectFacePopupFinished += delegate { Console.WriteLine("onSelectFacePopupFinished"); };
		Engine.RunFrames(1);
		Print(tButton);

		foreach (string tWord in pArgs)
		{
			Console.WriteLine("> " + tWord);
			if (tWord == "click")
			{
				Tap(tButton);
			}
			else if (tWord == "back")
			{
				Console.WriteLine("ProcessBackEvent: " + tButton.ProcessBackEvent());
			}
			else if (tWord != "close" && (tWord.Length != 1 || tWord[0] < '1' || tWord[0] > '4'))
			{
				Console.WriteLine("unknown word, skipped");
				continue;
			}
			else
			{
				GameUISpriteIDButton tPopupButton = FindPopupButton(tWord == "close" ? "Close" : "Face" + tWord);
				if (tPopupButton == null)
				{
					Console.WriteLine("no popup up, skipped");
					continue;
				}
				Tap(tPopupButton);
			}
			Engine.RunFrames(120);
			Print(tButton);
		}
	}

	static void Print(GameUISelectFaceButton pButton)
	{
		GameData tData = GameData.SharedData;
		Console.WriteLine("popup: " + (FindPopupButton("Close") != null ? "up" : "none")
			+ ", mask: " + (GameMainController.SharedController.ScreenMask.activeSelf ? "on" : "off")
			+ ", button sprite: " + pButton.target.spriteName + ", selected: " + tData.SelectedFaceType);
		Console.WriteLine("sliders: " + string.Join(" ", tData.mUisliderValue));
		foreach (KeyValuePair<string, SkinnedMeshRenderer> tDressed in TallenorDressController.SharedController.mDressedSytleItemLinkedRenderers)
		{
			Color tColor = tDressed.Value.material.color;
			MegaMorph tMorph = tDressed.Value.GetComponent<MegaMorph>();
			List<float> tPercents = new List<float>();
			for (int i = 0; i < (tDressed.Key.StartsWith("face") ? 18 : 4); i++)
			{
				tPercents.Add(tMorph.GetPercent(i));
			}
			Console.WriteLine("dressed " + tDressed.Key + ": colour " + tColor.r + " " + tColor.g + " " + tColor.b + " " + tColor.a
				+ ", morphs " + string.Join(" ", tPercents));
		}
	}
}
