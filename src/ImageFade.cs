using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Fades this object's Image in, from clear to opaque.
/// </summary>
public class ImageFade : MonoBehaviour
{
    public IEnumerator FadeStart(float time)
    {
        Image image = GetComponent<Image>();
        Color color = image.color;
        for (float t = 0.0f; t < time; t += Time.deltaTime)
        {
            color.a = t / time;
            image.color = color;
            yield return null;
        }
        color.a = 1.0f;
        image.color = color;
    }
}
