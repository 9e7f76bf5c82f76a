// The host: does the engine's part for the game's scripts. It loads a scene, runs frames of
// 1/30 s, turns the player's commands into input and prints what the player would read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	static Dictionary<Component, string> shown = new Dictionary<Component, string>();

	/// <summary>A fresh engine with the scene built and its first frame run.</summary>
	public static void Start(string sceneName, Action setup = null)
	{
		Engine.Reset();
		Scenes.Register();
		shown.Clear();
		if(setup != null) setup();
		int index = Engine.scenes.FindIndex(s => s.Key == sceneName);
		if(index < 0) throw new ArgumentException("no scene " + sceneName);
		Engine.LoadNow(index, false);
		Engine.Frame();
		Print();
	}

	/// <summary>Runs the frames of that many seconds, printing what changed after each.</summary>
	public static void Frames(float seconds)
	{
		int count = Math.Max(1, (int)Math.Round(seconds * 30f));
		for(int i = 0; i < count && !Engine.quit; i++)
		{
			Engine.Frame();
			Print();
		}
	}

	/// <summary>Runs one command, then a frame, then prints what changed.</summary>
	public static void Do(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0) return;
		if(words[0] != "wait") Engine.RunStarts();
		switch(words[0])
		{
		case "wait":
			Frames(float.Parse(words[1], CultureInfo.InvariantCulture));
			return;
		case "click":
			Click(words[1], words.Skip(2).ToArray());
			break;
		case "tap":
			Input.Tap(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
			break;
		case "key":
			Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
			break;
		case "type":
			Find(words[1]).GetComponent<UIInput>().value = string.Join(" ", words.Skip(2));
			break;
		case "notify":
			Dictionary<string, object> data = words.Skip(1).Select(w => w.Split('=')).ToDictionary(p => p[0], p => (object)p[1]);
			GoogleCloudMessageService.Deliver("notification", data, false);
			break;
		default:
			Engine.Log("unknown command: " + words[0]);
			return;
		}
		Engine.Frame();
		Print();
	}

	/// <summary>A button press: the method on the scene's active component of that type.</summary>
	public static void Click(string target, params string[] args)
	{
		string[] parts = target.Split('.');
		Type type = typeof(Host).Assembly.GetTypes().FirstOrDefault(t => t.Name == parts[0]);
		Component c = type == null ? null : UnityEngine.Object.FindObjectOfType(type) as Component;
		MethodInfo m = c == null ? null : type.GetMethods().FirstOrDefault(x => x.Name == parts[1] && x.GetParameters().Length == args.Length);
		if(m == null) { Engine.Log("nothing to click: " + target); return; }
		object[] values = m.GetParameters().Select((p, i) =>
			p.ParameterType == typeof(GameObject) ? Find(args[i]) : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
		try { m.Invoke(c, values); }
		catch(TargetInvocationException e) { Engine.Log("error: " + e.InnerException.Message); }
	}

	/// <summary>An object of the scene by name, active ones first.</summary>
	public static GameObject Find(string name)
	{
		return Engine.Objects.Where(go => go.name == name).OrderBy(go => go.activeInHierarchy ? 0 : 1).FirstOrDefault();
	}

	/// <summary>Prints each shown label whose text and each shown sprite whose name changed (the engine prints each scene loaded).</summary>
	public static void Print()
	{
		foreach(GameObject go in Engine.Objects)
		{
			UILabel label = go.GetComponent<UILabel>();
			if(label != null) Show(label, () => NGUIText.StripSymbols(label.text).Replace("\r\n", " / ").Replace("\n", " / "));
			tk2dSprite sprite = go.GetComponent<tk2dSprite>();
			if(sprite != null) Show(sprite, () => sprite.spriteName);
			UISprite uiSprite = go.GetComponent<UISprite>();
			if(uiSprite != null) Show(uiSprite, () => uiSprite.spriteName);
		}
	}
	static void Show(Component c, Func<string> read)
	{
		string text = c.gameObject.activeInHierarchy ? read() : null;
		string before;
		shown.TryGetValue(c, out before);
		shown[c] = text;
		if(text != null && text != before && text != "") Engine.Log(c.name + ": " + text);
	}
}
