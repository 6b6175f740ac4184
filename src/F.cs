/*
 * Static helpers used across the game. They build the small point types, shuffle a list, hold grid
 * direction tables and compute a quadratic curve for flying effects. They also make random checks,
 * read XML attributes with a fallback default, and format prices and timers. The only shared state
 * is the two direction arrays.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using UnityEngine;

public class F : MonoBehaviour
{
	public static TPoint Point(int iX, int iY) {
		return new TPoint {X = iX, Y=iY};
	}
	
	public static TPoint3 Point3(int iX, int iY, int iZ){
		return new TPoint3 {X = iX, Y=iY, Z = iZ};
	}
	
	public static TPointF PointF(float iX, float iY){
		return new TPointF {X = iX, Y=iY};
	}

	/// <summary>
	/// Fisher–Yates shuffle in place: each pass swaps the last unshuffled slot with a random slot
	/// at or below it. A new System.Random is made on each call.
	/// </summary>
	public static void Shuffle(ref List<TPoint> mass)
	{
	    System.Random rng = new System.Random();
	    int n = mass.Count;
	    while (n > 1) { 
	        n--;
	        int k = rng.Next(n + 1);
	        TPoint value = mass[k];
	        mass[k] = mass[n];
	        mass[n] = value; 
	    }
	}
	
	/// <summary>
	/// Splits on '-' and converts each part, so "3-5-7" gives {3,5,7}. A part that is not a number
	/// makes Convert.ToInt32 throw.
	/// </summary>
	public static int[] StrToArrayOfInteger(string value) {
		string[] data = value.Split('-');
		int count = data.Length;
		int[] ret = new int[count];
		
		for (int i=0; i<count; i++) {
			ret[i] = Convert.ToInt32(data[i]);
		}
		
		return ret;
	}

	/// <summary>
	/// The eight neighbour offsets in rotational order, starting from (-1,-1). dir below holds the
	/// four orthogonal ones in the same order.
	/// </summary>
	public static TPoint[] dir8 = { F.Point(-1,-1), F.Point(0,-1), F.Point(1,-1), 
									F.Point(1,0), F.Point(1,1), F.Point(0,1), 
									F.Point(-1,1), F.Point(-1,0)};

	public static TPoint[] dir = { F.Point(0,-1), F.Point(1,0), F.Point(0,1), F.Point(-1,0)};

	public static float sqr(float x) { 
		return x * x; 
	}

	/// <summary>
	/// Quadratic Bézier with t clamped to 0..1, and Z is always 0. Example: A=(0,0), B=(1,2),
	/// C=(2,0), t=0.5 gives x=0.25·0+0.5·1+0.25·2=1 and y=0.5·2=1, so (1,1,0).
	/// </summary>
	public static Vector3 AS_BezierCurve(Vector3 A, Vector3 B, Vector3 C, float t) {
		if (t < 0.0f) t = 0.0f;
		else if (t > 1.0f) t = 1.0f;

		Vector3 P = new Vector3(
			sqr(1.0f - t) * A.x + 2.0f * t * (1.0f - t) * B.x + sqr(t) * C.x,
			sqr(1.0f - t) * A.y + 2.0f * t * (1.0f - t) * B.y + sqr(t) * C.y,
			0.0f
			);
		return P;
	}
	
	/// <summary>
	/// Range on ints yields 0..iMax-1, and the test includes iProbability itself. So iProbability
	/// 30 with iMax 100 succeeds for 31 of the 100 values.
	/// </summary>
	public static bool GetRandomProbability(int iProbability, int iMax) {
		int ir = UnityEngine.Random.Range(0,iMax);
		if (ir<=iProbability) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// These readers catch every exception, so a null attribute or an unparsable value returns
	/// defVal. float.Parse follows the current culture's number format.
	/// </summary>
	public static string TryParseString(XmlAttribute attr, string defVal = "")
	{
		try {
			return attr.Value;
		} catch {
			return defVal;
		}
	}


	public static int TryParseInt(XmlAttribute attr, int defVal)
	{
		try{
			return int.Parse(attr.Value);
		} catch {
			return defVal;
		}
	}

	public static float TryParseFloat(XmlAttribute attr, float defVal)
	{
		try {
			return float.Parse(attr.Value);
		} catch {
			return defVal;
		}
	}

	public static Vector2 TryParseVector2(XmlNode iNode, Vector2 defVal)
	{
		try {
			return new Vector2( float.Parse(iNode.Attributes["X"].Value) , float.Parse(iNode.Attributes["Y"].Value));
		} catch {
			return defVal;
		}
	}

	public static bool TryParseBool(XmlAttribute attr, bool defVal)
	{
		try {
			return bool.Parse(attr.Value);
		} catch {
			return defVal;
		}
	}

	/// <summary>
	/// Keeps only digits, '.' and ',' and then appends the currency after a space. For example,
	/// "$1,99" with "USD" gives "1,99 USD". If nothing is kept, the result is empty and has no
	/// currency.
	/// </summary>
	public static string FormatPrice(string text, string currency) 
	{
		string str = string.Empty;
		int count = text.Length;

		for (int i=0; i<count; i++) 
		{
			if ( (text[i].ToString().CompareTo("0")!=0) && 
			    (text[i].ToString().CompareTo("1")!=0) && 
			    (text[i].ToString().CompareTo("2")!=0) && 
			    (text[i].ToString().CompareTo("3")!=0) && 
			    (text[i].ToString().CompareTo("4")!=0) && 
			    (text[i].ToString().CompareTo("5")!=0) && 
			    (text[i].ToString().CompareTo("6")!=0) && 
			    (text[i].ToString().CompareTo("7")!=0) && 
			    (text[i].ToString().CompareTo("8")!=0) && 
			    (text[i].ToString().CompareTo("9")!=0) && 
			    (text[i].ToString().CompareTo(".")!=0) && 
			    (text[i].ToString().CompareTo(",")!=0))
			{
				continue;
			}
			
			str+=text[i];
		}

		if (str!=string.Empty) {
			str = str+" "+currency;
		}
		
		return str;
	}

	/// <summary>
	/// Formats seconds as mm:ss with each part padded to two digits. Minutes are not capped, so 75
	/// gives "01:15" and 3725 gives "62:05".
	/// </summary>
	public static string ConvertSecondsToString(int value)
	{
		string res = string.Empty;
		if (value/60>=10) {
			res+=value/60;
		} else {
			res = res+'0'+value/60;
		}

		res+=":";

		if ((value%60)>=10) {
			res+=value%60;
		} else {
			res = res+"0"+value%60;
		}



		return res;

	}
}
