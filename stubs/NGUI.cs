// Stand-in for NGUI's widgets: a sprite's name and colour, a label's text (printed when set) and font.
using UnityEngine;

public class UISprite : Component
{
	public string spriteName;
	public Color color = new Color(1, 1, 1, 1);
}

public class UILabel : Component
{
	string shown;
	public Font trueTypeFont;

	public string text
	{
		get => shown;
		set
		{
			shown = value;
			System.Console.WriteLine("label " + name + ": " + value);
		}
	}
}
