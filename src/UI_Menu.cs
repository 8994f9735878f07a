/*
 * Shows the current stage number in a menu sprite and toggles the menu object on or off.
 */
using UnityEngine;

public class UI_Menu : MonoBehaviour
{
    public GameObject obj;
    public GameObject close;
    public UISprite st_num_01;
    public UISprite st_num_10;

    public void Init()
    {
        int low_dig = GameEngine.stage_num % 10;

        // Stage 10 needs its own sprite name because 10 % 10 is 0; stage 3, for example, yields
        // "stage_num_03".
        if (GameEngine.stage_num == 10)
        {
            st_num_01.spriteName = "stage_num_10";
        }
        else
        {
            st_num_01.spriteName = "stage_num_0" + low_dig;
        }
    }

    public void MenuChange(bool enable)
    {
        obj.SetActive(enable);
    }
}
