/*
 * Wraps strings in Unity rich-text tags for colour, size, bold and italics. Calls can be chained,
 * such as msg.Bold().Sized(14).
 */
using UnityEngine;

public static class StringLoggingExtensions{
	public static string Colored(this string message, Colors color)
	{
		// The enum member's name becomes the tag value, so it must be a colour name that rich text
		// accepts.
		return string.Format("<color={0}>{1}</color>", color.ToString(), message);
	}
	public static string Colored(this string message, string colorCode)
	{
		return string.Format("<color={0}>{1}</color>", colorCode, message);
	}
	public static string Sized(this string message, int size)
	{
		return string.Format("<size={0}>{1}</size>", size, message);
	}
	public static string Bold(this string message)
	{
		return string.Format("<b>{0}</b>", message);
	}
	public static string Italics(this string message)
	{
		return string.Format("<i>{0}</i>", message);
	}
}
