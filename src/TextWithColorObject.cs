/*
 * Pairs a text with its colour so one stack entry carries both to a label.
 */
using System;
using UnityEngine;

public class TextWithColorObject : UnityEngine.Object
{
	public TextWithColorObject(string text, Color color)
	{
		this.textToShow = text;
		this.textColor = color;
	}

	public string textToShow;

	public Color textColor = Color.white;
}
