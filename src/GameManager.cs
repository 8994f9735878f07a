using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base of every stage: tool bars, characters, the text box, the up-screen, items, the screens and
/// the taps that reach the stage's Gimmic.
/// </summary>
public class GameManager : MonoBehaviour
{
    [Serializable]
    public class ObjData
    {
        public GameObject obj;
    }

    [Serializable]
    public class ToolData
    {
        public ObjData move, top, bottom;
    }

    [Serializable]
    public class CharaSetting
    {
        public string name;
        public string sprite;
    }

    [Serializable]
    public class CharaData
    {
        public CharaSetting[] setting;
        // 表示位置
        public UISprite l, r, hl, hr, c;

        // setting の中でその名前を持つキャラを指定位置に出す
        public void CharacterShow(string name, string place)
        {
            CharaSetting chara = Array.Find(setting, s => s.name == name);
            UISprite sprite = Place(place);
            if (chara == null || sprite == null)
            {
                return;
            }
            sprite.spriteName = chara.sprite;
            sprite.gameObject.SetActive(true);
        }

        // "all" で全位置を消す
        public void CharacterHide(string place)
        {
            foreach (UISprite sprite in new UISprite[] { l, r, hl, hr, c })
            {
                if (place == "all" || sprite == Place(place))
                {
                    sprite.gameObject.SetActive(false);
                }
            }
        }

        UISprite Place(string place)
        {
            switch (place)
            {
                case "l": return l;
                case "r": return r;
                case "hl": return hl;
                case "hr": return hr;
                case "c": return c;
            }
            return null;
        }
    }

    /// <summary>
    /// data is a sheet table, one line a row: sheet, tag, setting index of the speaker, text. A
    /// row's index counts within its sheet, and a row with no text ends its block.
    /// </summary>
    [Serializable]
    public class TextData
    {
        public GameObject obj;
        public UILabel label;
        public TextAsset data;
        // 今表示している行のタグ
        public string text_gimmic;
    }

    [Serializable]
    public class UIData
    {
        public ToolData tool;
        public CharaData chara;
        public TextData text;
    }

    [Serializable]
    public class UpscreenData
    {
        public GameObject obj;
        public GameObject blocker;
        public GameObject[] views;
    }

    [Serializable]
    public class ItemData
    {
        public List<string> item_state;
        public UISprite[] slots;
    }

    [Serializable]
    public class BtnData
    {
        public Collider2D[] buttons;

        // ボタンを全部ロックする
        public void AllBtnLimiter(bool limit)
        {
            foreach (Collider2D button in buttons)
            {
                button.enabled = !limit;
            }
        }
    }

    /// <summary>
    /// The room: its locations, the blocker that keeps taps off it, and the shake tween beside it.
    /// </summary>
    public class ScreenData : MonoBehaviour
    {
        public GameObject blocker;
        public GameObject[] locations;
    }

    public UIData ui;
    public UpscreenData up_screen;
    public ItemData item;
    public BtnData btn;
    public ScreenData screen;
    public TweenAlpha main_fade;

    protected bool comm_gimmic, clear_flg, ads_limiter;
    bool event_mode;
    Dictionary<string, List<string[]>> sheets;
    string text_sheet;
    int text_index;

    protected virtual IEnumerator Start()
    {
        TextClose();
        UpscreenClose();
        yield return StartCoroutine(MainFadeIn(1.0f));
        ScreenActive(true);
    }

    // タップとAndroidの戻るキー
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackBtnAction();
        }
        if (!event_mode && Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Transform obj3d = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) ? hit.transform : null;
            Collider2D col2d = Physics2D.OverlapPoint(new Vector2(point.x, point.y));
            if (obj3d != null || col2d != null)
            {
                Gimmic(obj3d, col2d != null ? col2d.transform : null);
            }
        }
        StageUpdate();
    }

    protected virtual void StageUpdate()
    {
    }

    protected virtual void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
    }

    public virtual void LocationEvent(int screen_num)
    {
    }

    // テキストのタップボタン: 次の行へ、ブロックの終わりで閉じる
    public virtual void TapBtnAction()
    {
        if (!ui.text.obj.activeSelf)
        {
            return;
        }
        List<string[]> rows = Sheet(text_sheet);
        if (text_index + 1 < rows.Count && rows[text_index + 1][3] != string.Empty)
        {
            TextShow(text_sheet, text_index + 1);
        }
        else
        {
            TextClose();
        }
    }

    // 戻るボタン: 開いているものを閉じる
    public virtual void BackBtnAction()
    {
        TextClose();
        UpscreenClose();
    }

    public void TextShow(string sheet, int index)
    {
        string[] row = Sheet(sheet)[index];
        int speaker;
        text_sheet = sheet;
        text_index = index;
        ui.text.text_gimmic = row[1];
        ui.text.label.text = int.TryParse(row[2], out speaker) ? ui.chara.setting[speaker].name + ": " + row[3] : row[3];
        ui.text.obj.SetActive(true);
    }

    public void TextClose()
    {
        ui.text.obj.SetActive(false);
        ui.text.text_gimmic = string.Empty;
    }

    List<string[]> Sheet(string sheet)
    {
        if (sheets == null)
        {
            sheets = new Dictionary<string, List<string[]>>();
            foreach (string line in ui.text.data.text.Split('\n'))
            {
                string[] row = line.TrimEnd('\r').Split('\t');
                if (row.Length < 4)
                {
                    continue;
                }
                if (!sheets.ContainsKey(row[0]))
                {
                    sheets[row[0]] = new List<string[]>();
                }
                sheets[row[0]].Add(row);
            }
        }
        return sheets[sheet];
    }

    public void UpscreenShow(string name, string kind)
    {
        up_screen.obj.SetActive(true);
        up_screen.blocker.SetActive(true);
        UpscreenChange(name);
    }

    public void UpscreenChange(string name)
    {
        foreach (GameObject view in up_screen.views)
        {
            view.SetActive(view.name == name);
        }
    }

    // アップ画面とその上のキャラを閉じる
    public void UpscreenClose()
    {
        UpscreenChange(string.Empty);
        up_screen.blocker.SetActive(false);
        up_screen.obj.SetActive(false);
        ui.chara.CharacterHide("all");
    }

    // "on" は入手音を鳴らす
    public void ItemGet(string name, string mode)
    {
        if (!item.item_state.Contains(name))
        {
            item.item_state.Add(name);
        }
        if (mode == "on")
        {
            AudioController.Play("item_get");
        }
        ItemDisplay();
    }

    public void ItemUse(string name)
    {
        item.item_state.Remove(name);
        ItemDisplay();
    }

    void ItemDisplay()
    {
        for (int i = 0; i < item.slots.Length; i++)
        {
            item.slots[i].spriteName = i < item.item_state.Count ? item.item_state[i] : string.Empty;
            item.slots[i].gameObject.SetActive(i < item.item_state.Count);
        }
    }

    // trueの間はタップを受け付けない
    public void EventMode(bool on)
    {
        event_mode = on;
    }

    // "Screen_08" のような名前の場所へ移動
    public void LocationMove(string name)
    {
        foreach (GameObject location in screen.locations)
        {
            location.SetActive(location.name == name);
        }
        LocationEvent(int.Parse(name.Substring(name.LastIndexOf('_') + 1)));
    }

    public void ScreenActive(bool active)
    {
        screen.blocker.SetActive(!active);
    }

    // 黒幕を消してメイン部分を見せる
    protected IEnumerator MainFadeIn(float time)
    {
        main_fade.gameObject.SetActive(true);
        main_fade.from = 1.0f;
        main_fade.to = 0.0f;
        main_fade.duration = time;
        main_fade.ResetToBeginning();
        main_fade.PlayForward();
        yield return new WaitForSeconds(time);
        main_fade.gameObject.SetActive(false);
    }

    // クリアを記録して次のステージへ
    protected IEnumerator StageClear()
    {
        EventMode(true);
        PlayerPrefs.SetInt("clear_stage", GameEngine.stage_num);
        yield return new WaitForSeconds(1.0f);
        GameEngine.stage_num++;
        SceneManager.LoadScene("Stage" + GameEngine.stage_num.ToString("00"));
    }
}
