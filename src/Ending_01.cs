/*
 * Runs a scripted ending scene on top of the shared GameManager flow. Start moves to Screen_08,
 * fades in music and the UI, then opens dialogue section 0. TapBtnAction reacts to the gimmick
 * tags that the dialogue raises. Back-button presses advance ending_flg: the first press plays a
 * zombie attack and opens section 8, and the second shows the result screen with blood splats.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Ending_01 : GameManager {
	public GameObject blackout;
	public GameObject result_obj;
	public GameObject result_title;
	public GameObject result_label;
	public GameObject btn_frame;
	public GameObject[] result_blood;
	int ending_flg;

	protected override IEnumerator Start()
	{
		ads_limiter = true;

		screen.blocker.SetActive (true);
		LocationMove("Screen_08");
		yield return new WaitForSeconds(1.0f);
		
		AudioController.PlayMusic ("bad");
		//フェードでメイン部分開け
		yield return StartCoroutine(MainFadeIn(2.0f));

		ImageFade bottom_fade = ui.tool.bottom.obj.GetComponent<ImageFade>();
		// Buttons stay locked for the 1-second bottom-bar fade and are unlocked only after the
		// matching wait, so no input arrives mid-fade.
		btn.AllBtnLimiter (true);
		ui.tool.bottom.obj.SetActive (true);
		StartCoroutine (bottom_fade.FadeStart (1.0f));
		yield return new WaitForSeconds (1.0f);
		btn.AllBtnLimiter (false);
		
		ScreenActive(true);
		UpscreenShow ("TextUp", "upscreen");

		ui.chara.CharacterShow ("嚯。", "l");
		ui.chara.CharacterShow ("呼。", "hl");
		TextShow("Ending_01", 0);
	}

	protected override void StageUpdate()
	{
	}

	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
	{
		string objname = null;
		//--------------------------
		if (obj3d != null) {
			objname = obj3d.name;
			switch(objname) {
			default:
				break;
			}

		}
		string objname2D = null;
		//--------------------------
		if (obj2d != null) {
			objname2D = obj2d.name;
			switch(objname2D) {
			default:
				break;
			}
		}
		//共通ギミック処理
		if(!comm_gimmic)	base.Gimmic(obj3d, obj2d);
		else				comm_gimmic = false;
	}

	public override void LocationEvent(int screen_num)
	{
		base.LocationEvent(screen_num);
		switch(screen_num) {
		case 8:
			break;
		default:
			break;
		}
	}

	public override void TapBtnAction()
	{
		base.TapBtnAction();
		switch (ui.text.text_gimmic) {
		case "all_chara_off":
			ui.chara.CharacterHide ("all");
			break;
		case "chara_which":
			ui.chara.CharacterShow ("魔女", "r");
			break;
		case "chara_fammy":
			ui.chara.CharacterShow ("法米", "hr");
			break;
		case "name_change":
			// Renames character settings 20 through 25, six entries, because the bound 26 is
			// exclusive.
			for (int i=20; i<26; i++) {
				ui.chara.setting [i].name = "赫克萨";
			}
			break;
		case "blackout":
			ui.chara.CharacterHide ("all");
			blackout.SetActive(true);
			AudioController.StopMusic ();
			break;
		default:
			break;
		}
	}

	public override void BackBtnAction()
	{
		base.BackBtnAction();
		// ending_flg moves 0 to 1 to 2; at 2, further back presses get only the base handling.
		if (ending_flg == 0) {
			ending_flg = 1;
			StartCoroutine (ZombieAttack());
		} else if (ending_flg == 1) {
			ending_flg = 2;
			EventMode (true);
			StartCoroutine (GameOverShow ());
		}
	}

	IEnumerator ZombieAttack() {
		EventMode (true);
		//zombie近づく
		TweenPosition tween = screen.GetComponent<TweenPosition>();
		AudioController.Play ("zombie_crash");
		// The screen tween loops for 1.2 seconds, then its style is switched to Once to stop
		// repeats before a 0.5-second wait.
		tween.style = UITweener.Style.Loop;
		tween.PlayForward ();
		yield return new WaitForSeconds (1.2f);
		tween.style = UITweener.Style.Once;
		yield return new WaitForSeconds (0.5f);
		ui.tool.bottom.obj.SetActive (true);
		ScreenActive(false);
		ui.chara.CharacterShow ("嚯。", "l");
		ui.chara.CharacterShow ("魔女", "r");
		ui.chara.CharacterShow ("呼。", "hl");
		UpscreenShow ("TextUp", "upscreen");
		TextShow("Ending_01", 8);
	}

	public IEnumerator GameOverShow() {
		TweenAlpha tween = result_title.GetComponent<TweenAlpha>();
		result_obj.SetActive (true);
		yield return new WaitForSeconds (2.0f);
		AudioController.Play("blood");
		// The splats appear 2.0, 3.5 and 4.0 seconds after the result panel, so result_blood needs
		// at least three entries.
		result_blood[0].SetActive(true);
		yield return new WaitForSeconds (1.5f);
		AudioController.Play("blood");
		result_blood[1].SetActive(true);
		yield return new WaitForSeconds (0.5f);
		AudioController.Play("blood");
		result_blood[2].SetActive(true);
		yield return new WaitForSeconds (1.0f);
		tween.PlayForward ();
		// The title starts at 5.0 seconds; waiting its duration plus 0.5 seconds lets the frame
		// and label fade in after it.
		yield return new WaitForSeconds (tween.duration+0.5f);
		btn_frame.GetComponent<TweenAlpha>().PlayForward();
		result_label.GetComponent<TweenAlpha>().PlayForward();
	}
}
