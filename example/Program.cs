// Plays one scene as the Unity player would: builds it, runs its frames, and turns typed commands
// into the player's input. Usage: dotnet run --project example -- SCENE
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Commands
{
	public static int Main(string[] args)
	{
		Engine.printed += Console.WriteLine;
		if (args.Length == 0 || !Scenes.Build(args[0]))
		{
			Console.Error.WriteLine("usage: dotnet run --project example -- " + string.Join("|", Scenes.names));
			return 2;
		}
		Engine.Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			var error = Run(line);
			if (error != null) Console.WriteLine("error: " + error);
		}
		return 0;
	}

	static GameObject Named(string name)
	{
		var go = Engine.Find(name);
		if (go == null) throw new ArgumentException("no object " + name);
		return go;
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	// Runs one command; gives the one-line error, or null when it ran.
	public static string Run(string line)
	{
		var w = line.Split(' ', 4);
		try
		{
			bool reached = true;
			switch (w[0])
			{
				case "tap": reached = Engine.Tap(Named(line.Substring(4).Trim())); break;
				case "drag": reached = Engine.Drag(Named(w[1]), Number(w[2]), Number(w[3])); break;
				case "hover": reached = Engine.Hover(Named(w[1]), Number(w[2]), Number(w[3])); break;
				case "drop": reached = Engine.Drop(Named(w[1]), Named(w[2].Trim())); break;
				case "send": Send(Named(w[1]), w[2].Trim(), w.Length > 3 ? w[3] : null); Engine.Frame(); break;
				case "wait": Engine.Run(Number(w[1])); break;
				case "show": Show(); break;
				default: return "unknown command: " + line;
			}
			return reached ? null : "nothing to press at " + w[1];
		}
		catch (Exception ex)
		{
			if (ex is TargetInvocationException) ex = ex.InnerException;
			return ex.Message;
		}
	}

	// A UI button's OnClick: calls the method on the first component of the object that has it.
	static void Send(GameObject go, string method, string arg)
	{
		foreach (var c in go.GetComponents<Component>())
		{
			var m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
			if (m == null) continue;
			var type = arg == null ? null : m.GetParameters()[0].ParameterType;
			var value = arg == null ? null : type == typeof(GameObject) ? Named(arg) : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
			var result = m.Invoke(c, value == null ? new object[0] : new[] { value });
			if (result is IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine);
			return;
		}
		throw new ArgumentException("no method " + method + " on " + go.name);
	}

	static void Show()
	{
		foreach (var go in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			var parts = go.GetComponents<Component>().Select(Describe).Where(d => d != null);
			Console.WriteLine(go.name + " " + string.Join(" ", parts));
		}
	}

	static string Describe(Component c)
	{
		switch (c)
		{
			case RectTransform r: return string.Format("pos={0} size={1}", r.anchoredPosition, r.sizeDelta);
			case Transform t: return string.Format("pos={0} rot={1}", t.localPosition, t.localEulerAngles);
			case UILabel l: return "text=\"" + l.text + "\" " + l.color;
			case UISprite s: return "sprite=" + s.spriteName;
			case UIWidget w: return "color=" + w.color;
			case SpriteRenderer r: return r.enabled ? "sprite=" + (r.sprite == null ? "-" : r.sprite.name) + " color=" + r.color : "sprite hidden";
			case UnityEngine.UI.Image i: return "image=" + i.color;
			case Collider col: return col.enabled ? null : "collider off";
			case Collider2D col: return col.enabled ? null : "collider off";
			default: return "[" + c.GetType().Name + "]";
		}
	}
}
