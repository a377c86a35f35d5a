using UnityEngine;

/// <summary>
/// A preset's colour: its value in 0..255 channels and its slider value.
/// </summary>
public class SelectFaceColor
{
	public Color32 colorValue;
	public float progressValue;

	public SelectFaceColor(Color32 pColorValue, float pProgressValue)
	{
		this.colorValue = pColorValue;
		this.progressValue = pProgressValue;
	}
}

/// <summary>
/// A face preset: its dress items, colours and face morph percents.
/// </summary>
public class SelectFaceModes
{
	public string[] designDresses;
	public SelectFaceColor hairColor;
	public SelectFaceColor skinColor;

	public float faceBig, faceLitte, eyeUp, eyeDown, eyeWidth, eyeNarrow, noseDown, noseUp, noseWidth,
		noseNarrow, noseHigh, noseLow, mouthThick, mouthThin, mouthWidth, mouthNarrow, chinLong, chinShort;
}

public class GameData
{
	private static GameData mSharedData = null;
	public static GameData SharedData
	{
		get
		{
			if (mSharedData == null)
			{
				mSharedData = new GameData();
			}
			return mSharedData;
		}
	}

	public GameSelectFaceType SelectedFaceType = GameSelectFaceType.Face1;

	// 0 hair colour, 1 skin colour, 2 to 10 the morph pairs.
	public float[] mUisliderValue = { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };

	/// <summary>
	/// A new copy of the face's preset on each call.
	/// </summary>
	public SelectFaceModes SelectFaceModes(GameSelectFaceType pType)
	{
		switch (pType)
		{
			case GameSelectFaceType.Face2:
				return new SelectFaceModes
				{
					designDresses = new string[] { "hair_002", "face_002", "body_002", "eyelash_002", "eyecolor_002" },
					hairColor = new SelectFaceColor(new Color32(120, 70, 30, 255), 0.4f),
					skinColor = new SelectFaceColor(new Color32(240, 200, 180, 255), 0.2f),
					faceLitte = 20, eyeDown = 10, noseNarrow = 15, mouthThin = 20, chinShort = 10,
				};

			case GameSelectFaceType.Face3:
				return new SelectFaceModes
				{
					designDresses = new string[] { "hair_003", "face_003", "body_003", "eyelash_003", "eyecolor_003" },
					hairColor = new SelectFaceColor(new Color32(200, 160, 60, 255), 0.7f),
					skinColor = new SelectFaceColor(new Color32(204, 153, 102, 255), 0.6f),
					faceBig = 40, eyeDown = 60, eyeWidth = 300, noseUp = 150, mouthWidth = 25, chinLong = 15,
				};

			case GameSelectFaceType.Face4:
				return new SelectFaceModes
				{
					designDresses = new string[] { "hair_004", "face_004", "body_004", "eyelash_004", "eyecolor_004" },
					hairColor = new SelectFaceColor(new Color32(60, 60, 60, 255), 0.9f),
					skinColor = new SelectFaceColor(new Color32(150, 100, 70, 255), 0.9f),
					eyeUp = 20, eyeNarrow = 15, noseHigh = 30, mouthThick = 20, chinLong = 20,
				};

			default:
				return new SelectFaceModes
				{
					designDresses = new string[] { "hair_001", "face_001", "body_001", "eyelash_001", "eyecolor_001" },
					hairColor = new SelectFaceColor(new Color32(30, 20, 10, 255), 0.1f),
					skinColor = new SelectFaceColor(new Color32(250, 220, 200, 255), 0.1f),
					faceBig = 10, eyeWidth = 10, noseDown = 10, mouthWidth = 10,
				};
		}
	}
}
