/*
 * Plays stages 08 and 09 and the first ending, either from a play file or from written command
 * strings, and checks dialogue lines, object visibility, saved progress and the final scene load
 * in the engine log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests
{
	/// <summary>
	/// Each constant sends one manager button action and ends in a newline so it chains with other
	/// commands.
	/// </summary>
	const string Tap = "send Manager TapBtnAction\n", Back = "send Manager BackBtnAction\n";
	/// <summary>
	/// One second of waiting, four Taps and a Back bring stage08 to where its objects can be
	/// tapped.
	/// </summary>
	const string Intro08 = "wait 1\n" + Tap + Tap + Tap + Tap + Back;

	[Fact]
	public void Stage08_PlaysThroughAWrongCodeToTheClear()
	{
		// Reaching the end stores 8 as clear_stage, and the last log line is the load of Stage09.
		Play.Script("stage08");
		Assert.Equal(1, Play.Count("[text] 南瓜: Wrong number! Ask me again."));
		Assert.Equal(1, Play.Count("[text] 嚯。: The herb is ground to powder."));
		Assert.True(Play.Obj("St08_InHerb_02").activeSelf);
		Assert.Equal(8, PlayerPrefs.GetInt("clear_stage"));
		Assert.Equal("scene: Stage09", Engine.log.Last());
	}

	[Fact]
	public void Stage08_TrumpFlipsAndTheBackKeyTurnsItFaceUp()
	{
		// Tapping the front face flips the card over, and the Back button turns it face up again.
		Play.Scene("stage08", Intro08 + "tap St08_Trump\ntap Up_Trump_ Front");
		Assert.True(Play.Obj("Up_Trump_Back").activeSelf);
		Assert.False(Play.Obj("Up_Trump_ Front").activeSelf);
		Play.Do(Back);
		Assert.True(Play.Obj("Up_Trump_ Front").activeSelf);
		Assert.False(Play.Obj("Up_Trump_Back").activeSelf);
	}

	[Fact]
	public void Stage08_JackMustBeAskedAgainAfterThePadIsClosed()
	{
		// After KeyBoardHide the pad stays closed until Jack is asked again; then 1, 0, 3, 1 and
		// key 100 give the right answer.
		Play.Scene("stage08", Intro08 + "tap St08_Jack\n" + Tap + "tap St08_Jack\n");
		Assert.Equal(1, Play.Count("[text] 南瓜: Trick or treat! Tell me my number."));
		Play.Do(Back + "send Manager KeyBoardHide\n" + Back);
		Assert.False(Play.Obj("St08_Keyboard").activeSelf);
		Play.Do("tap St08_Jack\n" + Tap + Back);
		Assert.True(Play.Obj("St08_Keyboard").activeSelf);
		Play.Do("send St08_Keyboard TenkeyInput 1\nsend St08_Keyboard TenkeyInput 0\nsend St08_Keyboard TenkeyInput 3\nsend St08_Keyboard TenkeyInput 1\nsend St08_Keyboard TenkeyInput 100\n");
		Assert.Equal(1, Play.Count("[text] 南瓜: Right! Here is a treat."));
		Play.Do(Tap + Tap + Tap + Tap + Back + "tap St08_Jack");
		Assert.Equal(1, Play.Count("[text] 南瓜: Grind the herb in the mortar."));
	}

	[Fact]
	public void Stage09_PlaysThroughAWrongOrderToTheClear()
	{
		// The script tries a wrong order once, then opens the box and ends by loading Stage10.
		Play.Script("stage09");
		Assert.Equal(1, Play.Count("[text] Nothing happens. The order is wrong."));
		Assert.True(Play.Obj("St09_Box_Open").activeSelf);
		Assert.True(Play.Obj("St09_DraculaDoll").activeSelf);
		Assert.Equal("scene: Stage10", Engine.log.Last());
	}

	[Fact]
	public void Stage09_EachSlotTakesOnlyItsBallsAndTheWipeBlocksTaps()
	{
		Play.Scene("stage09", "wait 1\n" + Back + "tap St09_Tongs\n" + Back + "tap St09_Cloth\n" + Back + "tap St09_BallSet_01\ntap St09_Dirt\ntap St09_Ball\nwait 2\ntap St09_Ball\n" + Back);
		Assert.Equal(1, Play.Count("[text] Three holes. Something round would fit."));
		Assert.Equal(0, Play.Count("[text] Too dirty to pick up. Clean it first."));
		// items is read after each tap below, so the checks expect it to track the manager's list:
		// slot 01 takes no ball, slot 03 rejects ball 01, slot 02 takes it.
		var items = Play.Get<Manager09>("Manager").item.item_state;
		Play.Do("tap St09_BallSet_01");
		Assert.Equal(new[] { "item_tongs_01", "item_ball_01", "item_ball_03" }, items);
		items.Remove("item_ball_03");
		Play.Do("tap St09_BallSet_03");
		Assert.Equal(1, Play.Count("[text] That ball does not fit here."));
		Play.Do("tap St09_BallSet_02");
		Assert.Equal(new[] { "item_tongs_01" }, items);
		Assert.True(Play.Obj("St09_Input_02").activeSelf);
		Assert.False(Play.Obj("St09_Input_OK").activeSelf);
	}

	[Fact]
	public void Ending01_DialogueThenZombiesThenGameOver()
	{
		// Two dialogue lines come first, then the blackout, the third blood image, an opaque
		// result label and the blood sound three times.
		Play.Script("ending01");
		Assert.Equal(1, Play.Count("[text] 赫克萨: Now stay with me forever."));
		Assert.Equal(1, Play.Count("[text] 嚯。: Zombies! They break in!"));
		Assert.True(Play.Obj("Blackout").activeSelf);
		Assert.True(Play.Obj("Result_Blood_03").activeSelf);
		Assert.Equal(1f, Play.Get<UILabel>("Result_Label").color.a);
		Assert.Equal(3, Play.Count("sound: blood"));
	}
}
