/*
 * Assembly-level attribute that stores a string, an integer and a flag, set once when it is built
 * and readable only.
 */
using System;
using System.Runtime.InteropServices;

[AttributeUsage(AttributeTargets.Assembly)]
[ComVisible(false)]
public sealed class DotfuscatorAttribute : Attribute
{
	private string text;

	private bool flag;

	private int number;

	public string A
	{
		get
		{
			return text;
		}
	}

	public bool B
	{
		get
		{
			return flag;
		}
	}

	public int C
	{
		get
		{
			return number;
		}
	}

	/// <summary>
	/// Arguments come in the order a, c, b, which differs from the A, B, C property order.
	/// </summary>
	public DotfuscatorAttribute(string a, int c, bool b)
	{
		text = a;
		number = c;
		flag = b;
	}
}
