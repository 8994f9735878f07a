using UnityEngine;

/// <summary>
/// Holds the sprites an object can show and puts one of them on its SpriteRenderer.
/// </summary>
public class SpriteController : MonoBehaviour
{
    public Sprite[] sprites;

    public void ChangeNum(int num)
    {
        GetComponent<SpriteRenderer>().sprite = sprites[num];
    }
}
