/*
 * Exercises each puzzle gimmick in the gimmicks and ui scenes, plus one stage08 keypad, by feeding
 * typed commands through Play and then checking the engine log, component fields and transforms.
 * Play.Scene builds a fresh scene, while Play.Do continues in the current one, so each assert sees
 * the state left by the commands before it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GimmickTests
{
	/// <summary>
	/// Counts lit digits as the display_num renderers that are enabled, so a blank pad gives 0.
	/// </summary>
	static int Digits(string pad) { return Play.Obj(pad).GetComponent<Gimmic_Tenkey>().display_num.Count(d => d.GetComponent<SpriteRenderer>().enabled); }
	/// <summary>
	/// Builds one newline-ended TenkeyInput command per key; for example, Keys("Tenkey", 1, 2)
	/// gives two send lines.
	/// </summary>
	static string Keys(string pad, params int[] keys) { return string.Concat(keys.Select(k => "send " + pad + " TenkeyInput " + k + "\n")); }

	[Fact]
	public void Tenkey_ShowsDigitsResetsAndClears()
	{
		Play.Scene("gimmicks", Keys("Tenkey", 1, 2));
		Assert.Equal(2, Digits("Tenkey"));
		// Key 101 blanks the display, and the next four keys then clear the pad once, so the
		// earlier 1 and 2 no longer count toward the code.
		Play.Do(Keys("Tenkey", 101));
		Assert.Equal(0, Digits("Tenkey"));
		Play.Do(Keys("Tenkey", 1, 2, 3, 4));
		Assert.Equal(1, Play.Count("Tenkey clear"));
	}

	[Fact]
	public void Tenkey_AutocheckResetsAWrongCodeButEnterAloneKeepsIt()
	{
		// A wrong fourth digit logs the failure and blanks the display with no further key.
		Play.Scene("gimmicks", Keys("Tenkey", 1, 2, 3, 5));
		Assert.Equal(1, Play.Count("Tenkey faild"));
		Assert.Equal(0, Digits("Tenkey"));
		// On this pad the fifth 1 is dropped and key 100 leaves the four digits in place, so
		// input_text stays 1111.
		Play.Scene("stage08", Keys("St08_Keyboard", 1, 1, 1, 1, 1, 100));
		var pad = Play.Get<Gimmic_Tenkey>("St08_Keyboard");
		Assert.Equal("1111", pad.input_text);
		Assert.Equal(4, Digits("St08_Keyboard"));
	}

	[Fact]
	public void Keyboard_TrimmedInputMatchesAListedAnswer()
	{
		// Trailing spaces are trimmed before the match, so pumpkin followed by two spaces clears.
		Play.Scene("gimmicks", "send Keyboard TextInput pumpkin  \nsend Keyboard TextCheck");
		Assert.Equal(1, Play.Count("Keyboard clear"));
	}

	[Fact]
	public void Keyboard_NoInputFiresNothingAndAWrongOneFails()
	{
		// Checking before any input logs no Keyboard line at all, neither clear nor faild.
		Play.Scene("gimmicks", "send Keyboard TextCheck");
		Assert.DoesNotContain(Engine.log, l => l.StartsWith("Keyboard"));
		// The trailing ideographic space after jack is trimmed too, so the second check clears
		// after pump failed.
		Play.Do("send Keyboard TextInput pump\nsend Keyboard TextCheck\nsend Keyboard TextInput jack　\nsend Keyboard TextCheck");
		Assert.Equal(new[] { "Keyboard faild", "Keyboard clear" }, Engine.log.Where(l => l.StartsWith("Keyboard")));
	}

	/// <summary>
	/// Reduces a piece to the one property its mode changes, as a string; a missing sprite reads as
	/// a dash and any unlisted mode falls to the Euler angles.
	/// </summary>
	static string Look(string piece, Gimmic_ToggleObject.Mode mode)
	{
		var go = Play.Obj(piece);
		var sprite = go.GetComponent<SpriteRenderer>();
		switch (mode)
		{
			case Gimmic_ToggleObject.Mode.Sprite: return sprite.sprite == null ? "-" : sprite.sprite.name;
			case Gimmic_ToggleObject.Mode.Color: return sprite.color.ToString();
			case Gimmic_ToggleObject.Mode.Position: return go.transform.localPosition.ToString();
			default: return go.transform.localEulerAngles.ToString();
		}
	}

	[Theory]
	[InlineData(Gimmic_ToggleObject.Mode.Sprite, "toggle_1")]
	[InlineData(Gimmic_ToggleObject.Mode.Color, "RGBA(1, 0, 0, 1)")]
	[InlineData(Gimmic_ToggleObject.Mode.Position, "(0, 0.5, 0)")]
	[InlineData(Gimmic_ToggleObject.Mode.Rotation, "(0, 0, 90)")]
	public void Toggle_RightStatesClearAndLockThePieces(Gimmic_ToggleObject.Mode mode, string first)
	{
		// Tapping piece 01 once and piece 02 twice is the winning combination; first is piece 01's
		// look after one tap, and its disabled collider shows the pieces lock once cleared.
		var t = "tap Toggle_" + mode + "_";
		Play.Scene("gimmicks", t + "01\n" + t + "02\n" + t + "02");
		Assert.Equal(1, Play.Count("Toggle_" + mode + " clear"));
		Assert.Equal(first, Look("Toggle_" + mode + "_01", mode));
		Assert.False(Play.Get<Collider>("Toggle_" + mode + "_01").enabled);
	}

	[Theory]
	[InlineData(Gimmic_ToggleObject.Mode.Sprite, "toggle_0")]
	[InlineData(Gimmic_ToggleObject.Mode.Color, "RGBA(1, 1, 1, 1)")]
	[InlineData(Gimmic_ToggleObject.Mode.Position, "(0, 0, 0)")]
	[InlineData(Gimmic_ToggleObject.Mode.Rotation, "(0, 0, 0)")]
	public void Toggle_WrapsToTheFirstStateAndResets(Gimmic_ToggleObject.Mode mode, string first)
	{
		// Three taps wrap piece 01 back to its starting look, passed in as first; after one more
		// tap, TenkeyReset zeroes all three input_num counters and restores that look.
		var t = "tap Toggle_" + mode + "_01\n";
		Play.Scene("gimmicks", t + t + t);
		Assert.Equal(first, Look("Toggle_" + mode + "_01", mode));
		Play.Do(t + "send Toggle_" + mode + " TenkeyReset");
		Assert.Equal(new[] { 0, 0, 0 }, Play.Get<Gimmic_ToggleObject>("Toggle_" + mode).input_num);
		Assert.Equal(first, Look("Toggle_" + mode + "_01", mode));
	}

	[Fact]
	public void Drag_PiecesSnapIntoTheRightSlots()
	{
		// Piece A in Slot_01 fails, then B in Slot_03 clears, and B ends at that slot's local
		// position.
		Play.Scene("gimmicks", "drop Piece_A Slot_01\ndrop Piece_B Slot_03");
		Assert.Equal(new[] { "Drag faild", "Drag clear" }, Engine.log.Where(l => l.StartsWith("Drag")));
		Assert.Equal(Play.Obj("Slot_03").transform.localPosition.ToString(), Play.Obj("Piece_B").transform.localPosition.ToString());
	}

	[Fact]
	public void Drag_TheAnswerIsTheFilledSlotsAsTheyAreNow()
	{
		// Moving A out of Slot_03 empties its object_name, so each drop is judged by the slots as
		// they are filled at that moment.
		Play.Scene("gimmicks", "drop Piece_A Slot_03\ndrop Piece_A Slot_01");
		Assert.Equal(string.Empty, Play.Get<UnityPhysicsTrigger>("Slot_03").object_name);
		Play.Do("drop Piece_B Slot_03");
		Assert.Equal(new[] { "Drag faild", "Drag faild", "Drag clear" }, Engine.log.Where(l => l.StartsWith("Drag")));
	}

	[Fact]
	public void Swipe_EachWay()
	{
		// A 250 drag along one axis gives that direction, with positive y up and negative x left.
		Play.Scene("gimmicks", "drag Swipe 0 250\ndrag Swipe 0 -250\ndrag Swipe -250 0\ndrag Swipe 250 0");
		Assert.Equal(new[] { "Swipe up", "Swipe down", "Swipe left", "Swipe right" }, Engine.log);
	}

	[Fact]
	public void Swipe_NeedsALongerAxisPastTheThresholdAndChecksOncePerPress()
	{
		// The hover is no press, 150 stays under the threshold and 250 by 250 has no longer axis,
		// so only the 500 upward drag logs.
		Play.Scene("gimmicks", "hover Swipe 400 0\ndrag Swipe 150 0\ndrag Swipe 250 250\ndrag Swipe 0 500");
		Assert.Equal(new[] { "Swipe up" }, Engine.log);
	}

	[Fact]
	public void Rotation_StepsWhileLockedAndWrapsToTheFirstAngle()
	{
		// While the dial turns, a second tap does not reach it and Run returns non-null; three
		// accepted taps, 120, 240, 360, wrap to 0 with roll_state back at 0.
		Play.Scene("gimmicks", "tap Dial");
		Assert.NotNull(Commands.Run("tap Dial"));
		Play.Do("wait 0.5");
		Assert.Equal("(0, 0, 120)", Play.Obj("Dial").transform.localEulerAngles.ToString());
		Play.Do("tap Dial\nwait 0.5\ntap Dial\nwait 0.5");
		Assert.Equal("(0, 0, 0)", Play.Obj("Dial").transform.localEulerAngles.ToString());
		Assert.Equal(0, Play.Get<ToggleRotation_Anime>("Rotation").roll_state);
	}

	[Fact]
	public void Color_FadesThereAndBackWithTheColliderOnOnlyWhileFading()
	{
		// The collider is on while the one-second fade runs and off once it ends at
		// half-transparent black; ColorReturn fades back to opaque white.
		Play.Scene("gimmicks", "send ColorFade ColorChange 1");
		var panel = Play.Obj("ColorPanel");
		Assert.True(panel.GetComponent<Collider2D>().enabled);
		Play.Do("wait 1");
		Assert.False(panel.GetComponent<Collider2D>().enabled);
		Assert.Equal("RGBA(0, 0, 0, 0.5)", panel.GetComponent<UI2DSprite>().color.ToString());
		Play.Do("send ColorFade ColorReturn 1\nwait 1");
		Assert.Equal("RGBA(1, 1, 1, 1)", panel.GetComponent<UI2DSprite>().color.ToString());
	}

	[Fact]
	public void Menu_ShowsTheStageNumberAndOpensAndCloses()
	{
		// The stage sprite is set again on Init, so after stage_num becomes 10 the test sends Init
		// before reading stage_num_10.
		Play.Scene("gimmicks", "send Menu MenuChange true");
		Assert.Equal("stage_num_08", Play.Get<UISprite>("Menu_StageNum_01").spriteName);
		Assert.True(Play.Obj("Menu_Window").activeSelf);
		GameEngine.stage_num = 10;
		Play.Do("send Menu Init\nsend Menu MenuChange false");
		Assert.Equal("stage_num_10", Play.Get<UISprite>("Menu_StageNum_01").spriteName);
		Assert.False(Play.Obj("Menu_Window").activeSelf);
	}

	[Fact]
	public void Rect_MeasuresTheGapAtStartAndFromTheMenu()
	{
		// Two margin lines are expected: one logged at scene start and one from PictureSize.
		Play.Scene("ui", "send Mine PictureSize");
		Assert.Equal(2, Play.Count("margin = 50"));
		Assert.Equal(50f, Play.Get<uGUIRect>("Mine").mine_param.margin);
	}

	[Fact]
	public void Rect_FollowsTheTargetAsItMoves()
	{
		// Once Left.target is cleared, a further frame leaves the follower where the move put it.
		Play.Scene("ui", "send LeftPanel PlayForward\nwait 1");
		var follower = (RectTransform)Play.Obj("Follower").transform;
		Assert.Equal("(100, 0)", follower.anchoredPosition.ToString());
		Assert.Equal("(200, 100)", follower.sizeDelta.ToString());
		Play.Get<AUGUIRect>("Follower").Left.target = null;
		Engine.Frame();
		Assert.Equal("(100, 0)", follower.anchoredPosition.ToString());
	}

	[Fact]
	public void Root_AddsTheCanvasParts()
	{
		// Building the ui scene leaves Canvas, CanvasScaler and GraphicRaycaster on the Canvas
		// object.
		Play.Scene("ui");
		Assert.NotNull(Play.Get<Canvas>("Canvas"));
		Assert.NotNull(Play.Get<UnityEngine.UI.CanvasScaler>("Canvas"));
		Assert.NotNull(Play.Get<UnityEngine.UI.GraphicRaycaster>("Canvas"));
	}
}
