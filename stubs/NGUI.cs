// Stand-in for NGUI: the widgets whose sprite, text or colour the scripts set, and the tweens, which
// move, turn, colour or fade their object over simulated time.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text;
}

public class UI2DSprite : UIWidget { }

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop }

	public float duration = 1f;
	public Style style = Style.Once;
	float factor;
	bool playing;

	public void ResetToBeginning()
	{
		factor = 0f;
		Sample(0f);
	}

	public void PlayForward()
	{
		playing = true;
	}

	void Update()
	{
		if (!playing) return;
		factor += duration > 0f ? Time.deltaTime / duration : 1f;
		if (factor >= 1f)
		{
			if (style == Style.Loop) factor -= 1f;
			else { factor = 1f; playing = false; }
		}
		Sample(factor);
	}

	protected abstract void Sample(float f);

	// The colour of the widget or sprite this tween works on.
	protected Color Tint
	{
		get
		{
			var w = GetComponent<UIWidget>();
			var s = GetComponent<SpriteRenderer>();
			return w != null ? w.color : s != null ? s.color : Color.white;
		}
		set
		{
			var w = GetComponent<UIWidget>();
			if (w != null) w.color = value;
			var s = GetComponent<SpriteRenderer>();
			if (s != null) s.color = value;
		}
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localEulerAngles = Vector3.Lerp(from, to, f); }
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	protected override void Sample(float f) { Tint = Color.Lerp(from, to, f); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void Sample(float f)
	{
		var c = Tint;
		c.a = from + (to - from) * f;
		Tint = c;
	}
}
