/*
 * Runs one puzzle stage. Gimmic routes each tap on a named scene object to an item pickup, a card
 * flip, a keypad puzzle about Jack or the herb-grinding sequence, then hands the tap to the base
 * class unless comm_gimmic is set. jack_answer is state shared by Gimmic, BackBtnAction and the
 * public keypad callbacks, and it moves from 0 to 1 to 2 to 3 as that puzzle advances. Grinding
 * needs the herb placed, then the pestle used, then three taps on the moving pestle; that sets
 * clear_flg, and the next back press starts StageClear.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Manager08 : GameManager
{
    // 今回のステージしか使わないオブジェクト
    public GameObject
        st08_pin,       // 麺棒（赤） 
        st08_trump,     // トランプ（赤） 
        st08_pestle,    // 乳棒（赤） 
        st08_mortar,    // 乳鉢（赤） 
        st08_keyboard;  // ピンパッド

    /// <summary>
    /// st08_up_trump holds the card's front at index 0 and its back at index 1, so exactly one is
    /// active after St08_Trump_Toggle. st08_inherb[0] is the herb in the mortar and st08_inherb[1]
    /// the state shown once grinding ends.
    /// </summary>
    public GameObject[]
        st08_up_trump,  // トランプの表裏
        st08_inherb;    // 薬草処理

    // Move時に使うオブジェクト
    public GameObject
        st08_move_pestle;   // 乳棒

    /// <summary>
    /// jack_answer: 0 means idle, 1 means Jack was tapped and the keypad opens on the next back
    /// press, 2 means the keypad was solved and the back press is pending, and 3 means done.
    /// pestle_count counts finished pestle strokes before the final one.
    /// </summary>
    private int 
        jack_answer = 0,    // ジャックの答え
        pestle_count = 0;   // 乳棒トグルカウント

    // Use script
    protected override IEnumerator Start()
    {
        // Waits for the base Start coroutine to finish before using ui and the screen helpers
        // below.
        yield return StartCoroutine(base.Start());

        // スクリーン4へのボタンボックス表示
        ui.tool.move.obj.SetActive(true);

        // スタート演出
        UpscreenShow("TextUp", "upscreen");
        ui.chara.CharacterShow("嚯。", "l");
        ui.chara.CharacterShow("嘿。", "r");
        ui.chara.CharacterShow("呼。", "hl");
        ui.chara.CharacterShow("法米", "hr");
        TextShow("Intro", 0);        
    }

    // 毎フレーム実行
    protected override void StageUpdate()
    {
    }

    // 3Dギミック　今回はToggle
    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        // obj3d can be null when only a 2D object was tapped; the stage cases are then skipped,
        // but the base handling below still runs.
        if (obj3d != null)
        {
            switch (obj3d.name)
            {
                case "St08_RollingPin":
                    TextShow("Stage", 0);
                    break;
                case "St08_Trump":
                    GetTrump();
                    break;
                case "St08_Pestle":
                    StartCoroutine(RemovePestle());
                    break;
                case "St08_Mortar":
                    GetMortar();
                    break;
                case "St08_Jack":
                    // The first tap only moves the state to 1 and plays Jack's dialogue; the
                    // keypad appears when BackBtnAction sees state 1. Taps in states 1 and 2 do
                    // nothing here.
                    if(jack_answer == 0)
                    {
                        jack_answer = 1;
                        ui.chara.CharacterShow("南瓜", "c");
                        UpscreenShow("TextUp", "upscreen");
                        TextShow("Stage", 2);
                    }
                    else if(jack_answer == 3)
                    {
                        UpscreenShow("TextUp", "upscreen");
                        TextShow("Stage", 8);
                    }
                    break;
                // Case labels must match the scene object's name character for character,
                // including the space in this one.
                case "Up_Trump_ Front":
                    AudioController.Play("st08_trump");
                    TextClose();
                    // Tapping the front shows the back (open = false) and tapping the back shows
                    // the front. BackBtnAction also restores the front whenever index 0 is hidden.
                    St08_Trump_Toggle(false, true);
                    break;
                case "Up_Trump_Back":
                    AudioController.Play("st08_trump");
                    TextClose();
                    St08_Trump_Toggle(true, true);
                    break; 
                case "St08_InHerb_01":
                    // The pestle branch is tested first and needs the herb sprite already enabled.
                    // So the first valid tap places a held herb by enabling that sprite, and a
                    // later tap with the pestle starts grinding. With neither item nothing
                    // happens.
                    if (item.item_state.Contains("item_pestle_01") && st08_inherb[0].GetComponent<SpriteRenderer>().enabled)
                    {
                        ItemUse("item_pestle_01");
                        // The top toolbar stays hidden while grinding and is turned back on only
                        // when MovePestle finishes.
                        ui.tool.top.obj.SetActive(false);
                        st08_inherb[0].GetComponent<Collider>().enabled = true;
                        st08_move_pestle.SetActive(true); 
                        TextShow("Stage", 14);
                    }
                    else if (item.item_state.Contains("item_herb_01"))
                    {
                        ItemUse("item_herb_01");
                        st08_inherb[0].GetComponent<SpriteRenderer>().enabled = true;                        
                        TextShow("Stage", 12);
                    }                    
                    break;
                case "St08_MovePestle":
                    StartCoroutine(MovePestle());
                    break;
            }
        }

        // スタートで設定してなかったらスーパークラスのギミックを有効にする
        if (!comm_gimmic)
        {
            base.Gimmic(obj3d, obj2d);
        }
        else
        {
            comm_gimmic = false;
        }
    }

    // 指定スクリーンに行った時実行
    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);

        // 指定スクリーンが見えたイベント
        switch (screen_num)
        {
            // No screen in this stage has its own arrival event yet.
            case 1:
                break;
        }
    }

    // テキストのタップボタン
    public override void TapBtnAction()
    {
        base.TapBtnAction();

        // text_gimmic is the tag of the dialogue line just tapped through, and it drives portrait
        // and upper-screen changes as the dialogue goes on.
        switch (ui.text.text_gimmic)
        {
            case "chara_hoo":
                ui.chara.CharacterShow("嚯。", "l");
                break;
            case "chara_hoo2":
                ui.chara.CharacterHide("all");
                ui.chara.CharacterShow("嚯。", "l");
                break;
            case "chara_jack":
                ui.chara.CharacterHide("all");
                ui.chara.CharacterShow("南瓜", "c");
                break;
            case "chara_fooheehoofaa":
                ui.chara.CharacterShow("呼。", "hl");
                ui.chara.CharacterShow("嘿。", "r");
                ui.chara.CharacterShow("嚯。", "l");
                ui.chara.CharacterShow("法米", "hr");
                break;
            case "chara_fooheehoofaa2":
                ui.chara.CharacterShow("呼。", "hl");
                ui.chara.CharacterShow("嘿。", "r");
                ui.chara.CharacterShow("嚯。", "l");
                ui.chara.CharacterShow("法米", "hr"); 
                break;
            case "all_chara_off":
                ui.chara.CharacterHide("all");
                break;
            // The three herb tags run in order across dialogue lines: show the herb on the upper
            // screen with no portraits, add the herb item, then return to the text screen with all
            // four characters.
            case "yakusou_01":
                ui.chara.CharacterHide("all");
                UpscreenChange("item_herb_01");
                break;
            case "yakusou_02":
                ItemGet("item_herb_01", "on");                
                break;
            case "yakusou_03":
                UpscreenChange("TextUp");
                ui.chara.CharacterShow("呼。", "hl");
                ui.chara.CharacterShow("嘿。", "r");
                ui.chara.CharacterShow("嚯。", "l");
                ui.chara.CharacterShow("法米", "hr");
                break;
            // Hides the upper-screen blocker and the bottom toolbar.
            case "close_off":
                up_screen.blocker.SetActive(false);
                ui.tool.bottom.obj.SetActive(false);                
                break;
        }
    }

    // Androidの戻るキーを押した
    public override void BackBtnAction()
    {
        // Besides the base handling, a back press ends the stage when clear_flg is set and
        // advances the card and Jack states.
        base.BackBtnAction();

        // クリアしてた場合
        if (clear_flg)
        {
            StartCoroutine(StageClear());
        }

        // A hidden front face means the card was left turned over; this turns it face up again.
        if (st08_up_trump[0].activeSelf == false)
        {
            St08_Trump_Toggle(true, false);
        }

        // Example: after the first Jack tap the state is 1, so this back press opens the keypad.
        // After a correct code the state is 2; this press sets 3 and closes the upper screen, and
        // Jack's later taps show the Stage 8 line.
        if (jack_answer == 1)
        {
            KeyBoardShow();
        }
        else if (jack_answer == 2)
        {
            jack_answer = 3;
            UpscreenClose();
        }
    }
    
    // トランプを手に入れる
    private void GetTrump()
    {        
        // Each pickup hides the scene object, adds the item, and replaces the current upper screen
        // with the item view and its text.
        st08_trump.SetActive(false);        
        ItemGet("item_trump_01", "on");
        UpscreenClose();
        UpscreenShow("item_trump_01", "upscreen");
        TextShow("Item", 0);        
    }

   // 乳棒を手に入れる
   private void GetPestle()
    {        
        st08_pin.SetActive(false);
        ItemGet("item_pestle_01", "on");
        UpscreenClose();
        UpscreenShow("item_pestle_01", "upscreen");
        TextShow("Item", 4);
    }

    // 乳鉢を手に入れる
    private void GetMortar()
    {        
        st08_mortar.SetActive(false);
        ItemGet("item_mortar_01", "on");
        UpscreenClose();
        UpscreenShow("item_mortar_01", "upscreen");
        TextShow("Item", 8); 
    }

    // ナンバーボードを表示させる
    public void KeyBoardShow()
    {
        // Event mode stays on for as long as the keypad is visible; KeyBoardHide turns it off.
        EventMode(true);
        st08_keyboard.SetActive(true);
    }

    // ナンバーボードを非表示にする
    public void KeyBoardHide()
    {
        EventMode(false);
        st08_keyboard.SetActive(false);

        // Any hide except after a solve returns the puzzle to 0, so after a wrong code or a cancel
        // Jack must be tapped again to reopen the keypad.
        if (jack_answer != 2)
        {
            jack_answer = 0;
        }
    }

    // ナンバーボードクリア
    public void KeyBoardClear()
    {
        KeyBoardHide();
        // Must come after KeyBoardHide. From state 1 the hide first resets the state to 0, and
        // this line then sets 2 so the next back press completes the puzzle.
        jack_answer = 2;
        ui.chara.CharacterShow("南瓜", "c");
        UpscreenShow("TextUp", "upscreen");        
        TextShow("Event_01", 0);
    }

    // ナンバーボード失敗
    public void KeyBoardFaild()
    {        
        // KeyBoardHide has already reset jack_answer to 0 here, so the failure text is followed by
        // a fresh retry from the Jack tap.
        KeyBoardHide();
        ui.chara.CharacterShow("南瓜", "c");
        UpscreenShow("TextUp", "upscreen");
        TextShow("Stage", 4);
    }

    // St08 Trumpの表裏を出し分ける
    private void St08_Trump_Toggle(bool open, bool sound = true)
    {
        st08_up_trump[0].SetActive(open);
        st08_up_trump[1].SetActive(!open);
    }

    // 麺棒を抜く完了
    private IEnumerator RemovePestle()
    {
        // Event mode blocks other taps during the one-second wait, before the pickup reopens the
        // upper screen.
        EventMode(true);
        AudioController.Play("box_open");
        st08_pestle.SetActive(false);
        yield return new WaitForSeconds(1.0f);
        EventMode(false);
        GetPestle();
    }

    // 乳棒を動かして薬草を粉にする
    private IEnumerator MovePestle()
    {
        TextClose();
        AudioController.Play("st08_gori");
        // The collider stays off for the one-second tween, so a tap cannot start a second
        // overlapping MovePestle.
        st08_move_pestle.GetComponent<Collider>().enabled = false;
        st08_move_pestle.GetComponent<TweenPosition>().ResetToBeginning();
        st08_move_pestle.GetComponent<TweenPosition>().PlayForward();
        yield return new WaitForSeconds(1.0f);
        st08_move_pestle.GetComponent<Collider>().enabled = true;
        // pestle_count goes 0 to 1 on the first tap and 1 to 2 on the second; the third tap finds
        // 2 and finishes. This branch never resets the count.
        if (pestle_count < 2)
        {
            pestle_count++;
        }
        else
        {
            // Swaps the herb for its finished state and restores both toolbars. clear_flg makes
            // the next back press start StageClear.
            st08_inherb[0].SetActive(false);
            st08_inherb[1].SetActive(true);
            ui.tool.top.obj.SetActive(true);
            ui.tool.bottom.obj.SetActive(true);
            clear_flg = true;
            TextShow("Clear", 0);
        }
    }
}
