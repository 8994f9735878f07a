/*
 * Runs another puzzle stage. Gimmic routes each tap to pickups of tongs and a cloth, cleaning a
 * dirt overlay, collecting three balls, fitting them into three slots, and using the doll on a
 * door. Slots 0 and 2 take ball 02 or 03 and slot 1 takes only ball 01; once all three are filled,
 * InputClear or InputFaild receives the answer and InputClear opens a box holding the doll. Using
 * the doll on the door sets comm_gimmic so the base door handling is skipped, and OpenDoor sets
 * clear_flg, so the next back press starts StageClear.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Manager09 : GameManager
{
    // 今回のステージしか使わないオブジェクト
    public GameObject
        st09_tongs,         // 使い古したトング
        st09_cloth,         // ぼろ切れ
        st09_dracula,       // ドラキュラ人形
        st09_input_ok;      // インプットOK画像

    /// <summary>
    /// st09_ballset, st09_input and st09_input_dummy are indexed by slot 0 to 2. st09_box_open[0]
    /// is turned on and [1] off when the box opens.
    /// </summary>
    public GameObject[]
        st09_balls,         // ピンポン玉3つセット
        st09_ballset,       // ピンポン玉はめる前
        st09_input,         // 正誤画像
        st09_input_dummy,   // はめて動かない用
        st09_box_open;      // 開いた状態にするもの

    public GameObject
        st09_dracula_doll;  // 出てくるギミックなしのドラキュラ

    /// <summary>
    /// The ball pickup checks whether this tween's GameObject is still active, so the balls can be
    /// taken only after CleanDirt deactivates it.
    /// </summary>
    public TweenAlpha 
        st09_dirt;           // ぼろ切れ使う前


    // Use script
    protected override IEnumerator Start()
    {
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
        if (obj3d != null)
        {
            switch (obj3d.name)
            {
                case "St09_Tongs":
                    GetTongs();
                    break;
                case "St09_Cloth":
                    GetCloth();
                    break;
                case "St09_Ball":
                    // With the tongs and the dirt gone the balls are taken; with the tongs while
                    // the dirt remains a hint is shown; without the tongs nothing happens.
                    if (item.item_state.Contains("item_tongs_01") && !st09_dirt.gameObject.activeSelf)
                    {
                        GetBalls();
                    }
                    else if(item.item_state.Contains("item_tongs_01"))
                    {
                        TextShow("Stage", 6);
                    }
                    break;
                case "St09_BallSet_01":
                    UseBall(0);
                    break;
                case "St09_BallSet_02":
                    UseBall(1);
                    break;
                case "St09_BallSet_03":
                    UseBall(2);
                    break;
                case "St09_Box":
                    TextShow("Stage", 14);
                    break;
                case "St09_Dirt":
                    UseCloth();
                    break;
                case "Sc03_Door_02_Open":
                    if (item.item_state.Contains("item_dracula_01"))
                    {
                        AudioController.Play("key");
                        st09_dracula_doll.SetActive(true);
                        // Setting comm_gimmic here makes the end of Gimmic skip base.Gimmic for
                        // this tap and then clear the flag.
                        comm_gimmic = true;
                        StartCoroutine(OpenDoor());
                    }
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
            case 1:
                break;
        }
    }

    // テキストのタップボタン
    public override void TapBtnAction()
    {
        base.TapBtnAction();
        
        // No text tags are handled in this stage beyond the base class.
        switch (ui.text.text_gimmic)
        {
        }
    }

    // Androidの戻るキーを押した
    public override void BackBtnAction()
    {
        base.BackBtnAction();

        // クリアしてた場合
        if (clear_flg)
        {
            StartCoroutine(StageClear());
        }
    }
    
    // 使い古したトングを手に入れる
    private void GetTongs()
    {
        st09_tongs.SetActive(false);
        ItemGet("item_tongs_01", "on");
        UpscreenClose();
        UpscreenShow("item_tongs_01", "upscreen");
        TextShow("Item", 0);
    }

    // ピンポン玉3セットを手に入れる
    private void GetBalls()
    {
        // All ball objects in the scene are hidden at once, and the three ball items are added in
        // one step.
        for (int i = 0; i < st09_balls.Length; i++)
        {
            st09_balls[i].SetActive(false);
        }
        ItemGet("item_ball_01", "off");
        ItemGet("item_ball_02", "off");
        ItemGet("item_ball_03", "on");
        UpscreenClose();
        UpscreenShow("St09_Balls", "item");
        TextShow("Item", 4);
    }

    // ぼろ切れ1セットを手に入れる
    private void GetCloth()
    {
        st09_cloth.SetActive(false);
        ItemGet("item_cloth_01", "on");
        UpscreenClose();
        UpscreenShow("item_cloth_01", "upscreen");
        TextShow("Item", 8);
    }

    // ぼろ切れを使う
    private void UseCloth()
    {
        // Without the cloth the tap only shows a hint text; with it the cloth is used up and the
        // cleaning animation starts.
        if (item.item_state.Contains("item_cloth_01"))
        {
            ItemUse("item_cloth_01");
            StartCoroutine(CleanDirt());
        }
        else
        {
            TextShow("Stage", 0);
        }
    }

    private void UseDracula()
    {
        st09_cloth.SetActive(false);
        ItemGet("item_cloth_01", "on");
        UpscreenClose();
        UpscreenShow("item_cloth_01", "upscreen");
        TextShow("Item", 8);
    }

    // ボールを使う
    private void UseBall(int num)
    {
        // When both ball 02 and ball 03 are held, slots 0 and 2 use 02 first. Example: holding
        // only ball 01 and tapping slot 0 shows the Stage 8 text, and holding no ball shows Stage
        // 16. A filled slot deactivates its ballset object, so it cannot be tapped again.
        switch (num)
        {
            case 0:
                if (item.item_state.Contains("item_ball_02"))
                {
                    TextClose();
                    AudioController.Play("btn_input");
                    ItemUse("item_ball_02");
                    st09_ballset[0].SetActive(false);
                    st09_input[0].SetActive(true);
                    st09_input_dummy[0].SetActive(true);
                }
                else if (item.item_state.Contains("item_ball_03"))
                {
                    TextClose();
                    AudioController.Play("btn_input");
                    ItemUse("item_ball_03");
                    st09_ballset[0].SetActive(false);
                    st09_input[0].SetActive(true);
                    st09_input_dummy[0].SetActive(true);
                }
                else if (item.item_state.Contains("item_ball_01"))
                {
                    TextShow("Stage", 8);
                }
                else
                {
                    TextShow("Stage", 16);
                }
                break;
            case 1:
                if (item.item_state.Contains("item_ball_01"))
                {
                    TextClose();
                    AudioController.Play("btn_input");
                    ItemUse("item_ball_01");
                    st09_ballset[1].SetActive(false);
                    st09_input[1].SetActive(true);
                    st09_input_dummy[1].SetActive(true);
                }
                else if (item.item_state.Contains("item_ball_02") || item.item_state.Contains("item_ball_03"))
                {
                    TextShow("Stage", 8);
                }
                else
                {
                    TextShow("Stage", 16);
                }
                break;
            case 2:
                if (item.item_state.Contains("item_ball_02"))
                {
                    TextClose();
                    AudioController.Play("btn_input");
                    ItemUse("item_ball_02");
                    st09_ballset[2].SetActive(false);
                    st09_input[2].SetActive(true);
                    st09_input_dummy[2].SetActive(true);
                }
                else if (item.item_state.Contains("item_ball_03"))
                {
                    TextClose();
                    AudioController.Play("btn_input");
                    ItemUse("item_ball_03");
                    st09_ballset[2].SetActive(false);
                    st09_input[2].SetActive(true);
                    st09_input_dummy[2].SetActive(true);
                }
                else if (item.item_state.Contains("item_ball_01"))
                {
                    TextShow("Stage", 8);
                }
                else
                {
                    TextShow("Stage", 16);
                }
                break;
        }

        // 正解かどうか調べる
        if (st09_input[0].activeSelf && st09_input[1].activeSelf && st09_input[2].activeSelf)
        {
            for (int i = 0; i < st09_input.Length; i++)
            {
                st09_input[i].GetComponent<Collider>().enabled = true;
            }
            st09_input_ok.SetActive(true);
            TextShow("Stage", 10);
        }
    }

    // インプット正解
    public void InputClear()
    {
        StartCoroutine(OpenBox());

        // If the stage is already cleared when the answer is confirmed, the clear sequence also
        // starts here.
        if (clear_flg)
        {
            StartCoroutine(StageClear());
        }
    }

    // インプット不正解
    public void InputFaild()
    {
        TextShow("Stage", 12);
    }

    // ぼろ切れで汚れを落とす
    private IEnumerator CleanDirt()
    {
        // Event mode covers the two-second fade. The dirt object is then deactivated, which opens
        // the St09_Ball pickup.
        EventMode(true);
        AudioController.Play("st09_clean");
        st09_dirt.PlayForward();
        yield return new WaitForSeconds(2.0f);
        st09_dirt.gameObject.SetActive(false);
        EventMode(false);
        TextShow("Stage", 2);
    }

    // ボックスを開く
    private IEnumerator OpenBox()
    {
        // Waits one second, swaps the box to its open image, and waits another second before
        // handing over the doll. Event mode blocks taps for both waits.
        EventMode(true);
        yield return new WaitForSeconds(1.0f);
        AudioController.Play("box_open");
        st09_box_open[0].SetActive(true);
        st09_box_open[1].SetActive(false);
        yield return new WaitForSeconds(1.0f);
        EventMode(false);
        st09_dracula.SetActive(false);
        ItemGet("item_dracula_01", "on");
        UpscreenClose();
        UpscreenShow("item_dracula_01", "upscreen");
        TextShow("Item", 12);        
    }

    // ドアを開けてクリア
    private IEnumerator OpenDoor()
    {
        // Blocks taps for 1.5 seconds, then shows all characters and the clear text. clear_flg is
        // set last, and BackBtnAction reads it to start StageClear.
        EventMode(true);
        yield return new WaitForSeconds(1.5f);
        EventMode(false);
        ui.chara.CharacterShow("嚯。", "l");
        ui.chara.CharacterShow("嘿。", "r");
        ui.chara.CharacterShow("呼。", "hl");
        ui.chara.CharacterShow("法米", "hr");
        UpscreenShow("TextUp", "upscreen");
        TextShow("Clear", 0);
        clear_flg = true;
    }

}
