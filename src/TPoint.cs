/*
 * Small classes for grid points, float points, integer pairs and ranges. Each adds fieldwise into
 * a new instance, and TPoint also compares by coordinates.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TPoint
{
	public int X;
	public int Y;
	
	public override bool Equals(System.Object obj)
	{
		// Equal when both coordinates match; == and != below compare the same fields directly.
		return obj is TPoint && ((TPoint)obj).X==X && ((TPoint)obj).Y==Y;
	}
	
	/// <summary>
	/// Every point hashes to 0, which stays consistent with Equals because equal points share a
	/// hash.
	/// </summary>
	public override int GetHashCode(){
		return 0;
	}	

	static public TPoint operator + (TPoint a, TPoint b) {
		return new TPoint {X = a.X + b.X, Y = a.Y + b.Y};
	}
	
	static public bool operator == (TPoint a, TPoint b) {
		return (a.X==b.X && a.Y==b.Y);
	}

	static public bool operator != (TPoint a, TPoint b) {
		return !(a.X==b.X && a.Y==b.Y);
	}
	
}

public class TPoint3
{
	public int X;
	public int Y;
	public int Z;
}

public class TPointF 
{
	public float X;
	public float Y;
	
	static public TPointF operator + (TPointF a, TPointF b) {
		return new TPointF {X = a.X + b.X, Y = a.Y + b.Y};
	}
}

public class TLine 
{
	public int A;
	public int B;
	
	static public TLine operator + (TLine a, TLine b) {
		return new TLine {A = a.A + b.A, B = a.B + b.B};
	}
}

[System.Serializable]
public class TRange
{
	public float Min;
	public float Max;
	
	public TRange(float min, float max) {
		Min = min;
		Max = max;
	}
	
	static public TRange operator + (TRange a, TRange b) {
		// The constructor's zeros are replaced by the initializer with the summed bounds.
		return new TRange(0, 0) { Min = a.Min + b.Min, Max = a.Max + b.Max};
	}
}
