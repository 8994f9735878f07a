/*
 * Fades a target object's sprite between its starting color and a set color with a color tween,
 * keeping the object's 2D collider enabled only while a fade runs. Init must run first, since it
 * caches the components and records the starting color both coroutines use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_Color : MonoBehaviour
{
    public GameObject obj;
    public Color change_color;
    Color origin_color;

    public UI2DSprite sprite { get; set; }
    public TweenColor tween { get; set; }
    public Collider2D col2d { get; set; }

    public void Init()
    {
        sprite = obj.GetComponent<UI2DSprite>();
        tween = obj.GetComponent<TweenColor>();
        col2d = obj.GetComponent<Collider2D>();
        origin_color = sprite.color;
    }

    public IEnumerator ColorChange(float time)
    {
        col2d.enabled = true;
        tween.from = origin_color;
        tween.to = change_color;
        tween.duration = time;
        tween.ResetToBeginning();
        tween.PlayForward();
        // The collider is turned off only after the full tween time, so a time of 0.5 keeps it
        // enabled for half a second.
        yield return new WaitForSeconds(time);
        col2d.enabled = false;
    }

    public IEnumerator ColorReturn(float time)
    {
        col2d.enabled = true;
        tween.from = change_color;
        tween.to = origin_color;
        tween.duration = time;
        tween.ResetToBeginning();
        tween.PlayForward();
        yield return new WaitForSeconds(time);
        col2d.enabled = false;
    }

}
