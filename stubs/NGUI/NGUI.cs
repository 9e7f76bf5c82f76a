// Stand-in for the NGUI interface library: labels, sprites, input boxes, toggles, the root, the
// UI camera, its text helper and its list type. The host prints the labels' text and
// the sprites' name changes.
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public int maxLineCount;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public float fillAmount = 1f;
}

public class UIInput : MonoBehaviour
{
	public string value = "";
	public UILabel label;
}

public class UIRoot : MonoBehaviour
{
	public enum Scaling { Flexible, Constrained, ConstrainedOnMobiles }
	public Scaling scalingStyle;
}

public class UICamera : MonoBehaviour
{
	/// <summary>The camera of the first active UICamera.</summary>
	public static Camera mainCamera
	{
		get
		{
			UICamera ui = Object.FindObjectOfType<UICamera>();
			return ui ? ui.GetComponent<Camera>() : null;
		}
	}
}

public class UIToggle : MonoBehaviour
{
	public bool value;
	void OnClick() { value = true; }
}

public static class NGUIText
{
	static readonly Regex symbols = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bisuc]|/?sub|/?sup|url=[^\]]*|/url)\]");
	/// <summary>Removes the colour and style codes from a text.</summary>
	public static string StripSymbols(string text) { return text == null ? null : symbols.Replace(text, ""); }
}

public class BetterList<T> : IEnumerable<T>
{
	public T[] buffer = new T[0];
	public int size;

	public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }
	public void Add(T item)
	{
		if(size == buffer.Length) System.Array.Resize(ref buffer, size == 0 ? 8 : size * 2);
		buffer[size++] = item;
	}
	public bool Remove(T item)
	{
		int i = System.Array.IndexOf(buffer, item, 0, size);
		if(i < 0) return false;
		size--;
		System.Array.Copy(buffer, i + 1, buffer, i, size - i);
		buffer[size] = default(T);
		return true;
	}
	public IEnumerator<T> GetEnumerator() { for(int i = 0; i < size; i++) yield return buffer[i]; }
	IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
}
