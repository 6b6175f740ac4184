/*
 * Serializable data records for laid-out text, messages, buttons, dialog lines and credits, each
 * holding its text with font size, spacing, leading, offset, alignment and word wrap settings.
 * Most default to font size 6 and alignment 1 on both axes, while dialog lines default to size 20
 * and spacing 1.7.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
 
[Serializable]
public class txt_Text {
	public string	text = string.Empty;
	public float	spacing;
	public float	fontSize = 6f;
	public Vector2	offSet;
	public float	leading;
	public int		alignmentX = 1;
	public int		alignmentY = 1;
	public bool		wordWrap = true;
}

[Serializable]
public class txt_Message {
	public string	text = string.Empty;
	public int		template = 3;
	public Vector2	scale;
	public float	spacing;
	public float	fontSize = 6f;
	public Vector2	offSet;
	public float	leading;
	public int		alignmentX = 1;
	public int		alignmentY = 1;
	public bool		wordWrap = true;
}

[Serializable]
public class txt_Button {
	public string	text = string.Empty;
	public int		template = 3;
	public float	spacing;
	public float	fontSize = 6f;
	public Vector2	offSet;
	public float	leading;
	public int		alignmentX = 1;
	public int		alignmentY = 1;
	public bool		wordWrap = true;
	/// <summary>
	/// Button scale defaults to full size and its text scale to half, while txt_Message's scale
	/// starts at zero.
	/// </summary>
	public Vector2	scale = new Vector2(1f, 1f);
	public Vector2	textScale = new Vector2(0.5f, 0.5f);
}

[Serializable]
public class txt_DialogString {
	public string	text = string.Empty;
	public int		character;
	public int		voice;
	public float	speakSpeed = 1f;
	public int		direction;
	public float	fontSize = 20f;
	public float	spacing = 1.7f;
	public float	leading;
	public int		alignmentX = 1;
	public int		alignmentY = 1;
	public bool		wordWrap = true;
}

[Serializable]
public class txt_Credit {
	public string title = string.Empty;
	public List<string> names;
}
