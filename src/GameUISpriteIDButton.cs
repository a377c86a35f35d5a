using UnityEngine;
using TallenorCommon.GlobalCommon;

public enum GameButtonId
{
	Common_Close,
	SelectFace,
}

public interface IGameUIButtonIdentifier
{
	GameButtonId ButtonId { get; }
}

/// <summary>
/// A sprite button that tells which button it is.
/// </summary>
public class GameUISpriteIDButton : TallenorUIWidget<TallenorUISpriteButtonData>, IGameUIButtonIdentifier
{
	public GameButtonId ButtonId { get; set; }

	public UISprite target;
}

public enum GameSelectFaceType
{
	Face1,
	Face2,
	Face3,
	Face4,
}

/// <summary>
/// The popup's button for one face.
/// </summary>
public class SelectFaceButton : GameUISpriteIDButton
{
	public GameSelectFaceType gameSelectFaceType;

	// Marks the current face.
	public bool Selected;
}
