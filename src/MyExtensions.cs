/*
 * Static helpers: extension methods that map the six grid directions of Triple.Direction to unit
 * Triples and Vector3s and back, and that rotate, cross, invert, test and transport them, plus
 * vector geometry, integer matrix routines and list/string conversions. Most direction helpers
 * convert to Triple, work in integers and map back through ToDirection, so a result that is not
 * one of the six unit axes comes back as MAX.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class MyExtensions
{
	/// <summary>
	/// Golden-angle spiral: y steps evenly from -1+off/2 to 1-off/2, r is the circle radius at that
	/// height, and each point turns π(3-√5) radians further. n=2 gives y=-0.5 and 0.5.
	/// </summary>
	public static List<Vector3> PointsOnSphere (int n, float radius)
	{
		List<Vector3> upts = new List<Vector3> (n);
		float inc = Mathf.PI * (3 - Mathf.Sqrt(5));
		float off = 2.0f / n;
		float x = 0;
		float y = 0;
		float z = 0;
		float r = 0;
		float phi = 0;
	
		for (var k = 0; k < n; k++) {
			y = k * off - 1 + (off / 2);
			r = Mathf.Sqrt(1 - y * y);
			phi = k * inc;
			x = Mathf.Cos(phi) * r;
			z = Mathf.Sin(phi) * r;
		
			upts.Add (radius * new Vector3(x, y, z));
	    }
	
		return upts;
	}

	public static Vector2 Rotate(this Vector2 v, float angle)
	{
		// Goes through polar form; positive angles turn counter-clockwise.
		float mag = v.magnitude;
		float vangle = Mathf.Atan2(v.y, v.x);
		return new Vector2(Mathf.Cos(vangle+angle), Mathf.Sin(vangle+angle))*mag;
	}
	
	/// <summary>
	/// Crosses v with whichever of up or right is farther from it, always at least 45° away, so n1
	/// stays well defined; n2 is perpendicular to both. For v=Up, right is chosen and n1=(0,0,-1).
	/// </summary>
	public static Pair<Vector3> GetNormalVectors(this Vector3 v)
	{
		Vector3 cander = (Vector3.Angle(v, Vector3.up) < Vector3.Angle(v, Vector3.right))? Vector3.right : Vector3.up;
		Vector3 v_norm = v.normalized;
		Vector3 n1 = Vector3.Cross(v_norm, cander).normalized;
		Vector3 n2 = Vector3.Cross(v_norm, n1).normalized;
		return new Pair<Vector3>(n1, n2);
	}
	
	public static Vector3 GetNormalVector(this Vector3 v)
	{
		Vector3 cander = (Vector3.Angle(v, Vector3.up) < Vector3.Angle(v, Vector3.right))? Vector3.right : Vector3.up;
		Vector3 v_norm = v.normalized;
		Vector3 n1 = Vector3.Cross(v_norm, cander).normalized;		
		return n1;
	}
	
	/// <summary>
	/// (2,0) about (1,0) by π/2 gives (1,1).
	/// </summary>
	public static Vector2 RotateAbout(this Vector2 v, Vector2 pivot, float angle)
	{
		return pivot + Rotate(v-pivot,angle);
	}
	
	/// <summary>
	/// Sorts the caller's list in place, so item order doesn't matter: [3,1,2] gives "1,2,3".
	/// </summary>
	public static string ToStringRep(this List<int> items)
	{
		items.Sort();
		string s = string.Empty;
		for(int i = 0; i < items.Count; i++)
		{
			if(i > 0)
				s+=",";
			s += items[i].ToString();
		}
		return s;		
	}
	
	/// <summary>
	/// An empty string splits into one empty token, which int.Parse rejects with a FormatException.
	/// </summary>
	public static List<int> FromStringRep(this string str)
	{
		string[] toks = str.Split(new char[]{','});
		List<int> items = new List<int>();
		foreach(string tok in toks)
		{
			items.Add(int.Parse(tok));
		} 
		return items;
	}
	
	//debug
	public static string print_matrix(this int[,] matrix)
	{
		string result = string.Empty;
		for(int i = 0; i < matrix.GetLength(0); i++)
		{
			if(i > 0)
				result += "\n";
			for(int j = 0; j < matrix.GetLength(1); j++)
			{
				if(j > 0)
					result += ",";
				result += matrix[i,j];				
			}
		}		
		return result;
	}
		
	/// <summary>
	/// The outer loop walks columns; each column stops scanning at its second nonzero entry.
	/// </summary>
	public static int columns_with_more_than_one_nonzero(this int[,] matrix)
	{
		int result = 0;
		for(int i = 0; i < matrix.GetLength(1); i++)
		{
			int c = 0;
			for(int j = 0; j < matrix.GetLength(0); j++)
			{
				if(matrix[j,i] != 0)
				{
					c++;
					if(c > 1)
					{
						result++;
						break;
					}
				}
			}
		}		
		return result;
	}
			
	//string extension
	public static string concat(this string[] strs)
	{
		string result = string.Empty;
		foreach(string str in strs)
		{
			result += str;
		}
		return result;
	}
	
	//matrix extension
	public static int[,] reduced_row_echelon(this int[,] matrix)
	{	
		//algorithm taken from 
		//http://rosettacode.org/wiki/Reduced_row_echelon_form
		
		int lead = 0;
		int rowCount = matrix.GetLength(0);
		int colCount = matrix.GetLength(1);
		
		// Works in place and returns the same array. For each row r: find a row at or below r that
		// is nonzero in column lead, moving lead right past all-zero columns and stopping if
		// columns run out; swap it into r, divide row r by that pivot, and subtract multiples of
		// row r from every other row to clear column lead.
		for(int r = 0; r < rowCount; r ++)
		{
			if(colCount <= lead)
				break;
			int i = r;
			while(matrix[i, lead] == 0)
			{
				i = i + 1;
				if(i == rowCount)
				{
					i = r;
					lead = lead +1;
					if(colCount == lead){
						return matrix;
					}
				}
			}
			
			for(int j = 0; j < colCount; j++)
			{
				int temp = matrix[r,j];
				matrix[r,j] = matrix[i,j];
				matrix[i,j] = temp;			
			}
			
			int lv = matrix[r,lead];
			
			for(int j = 0; j < colCount; j++)
			{
				matrix[r,j] /= lv;				
			}
			
			
			for(int j = 0; j < rowCount; j++)
			{
				if(j != r)
				{
					int lv2 = matrix[j, lead];
					for(int k = 0; k < colCount; k++)
					{
						matrix[j,k] -= lv2 * matrix[r,k];
					}				
				}
			}			
			lead ++;
		}
		return matrix;	
	}
	
	/// <summary>
	/// Fixed per case; MAX falls through to the default pair, both Up, since Up is the enum's zero
	/// value.
	/// </summary>
	public static Pair<Triple.Direction> Tangents(this Triple.Direction dir)
	{
		switch(dir)
		{
			case Triple.Direction.Up:		    	return new Pair<Triple.Direction>(Triple.Direction.North, Triple.Direction.East);			    			
			case Triple.Direction.Down:		    	return new Pair<Triple.Direction>(Triple.Direction.South, Triple.Direction.East);			    			
			case Triple.Direction.North:		   	return new Pair<Triple.Direction>(Triple.Direction.Down, Triple.Direction.East);			    			
			case Triple.Direction.South:		    return new Pair<Triple.Direction>(Triple.Direction.Up, Triple.Direction.East);			    			
			case Triple.Direction.East:			    return new Pair<Triple.Direction>(Triple.Direction.North, Triple.Direction.Down);			    			
			case Triple.Direction.West:		    	return new Pair<Triple.Direction>(Triple.Direction.North, Triple.Direction.Up);			    			
		}	
		return new Pair<Triple.Direction>();
		
	}
	
	public static Pair<Vector3> TangentVectors(this Triple.Direction dir)
	{
		Pair<Triple.Direction> t = Tangents(dir);
		return new Pair<Vector3>(t.x.ToVector(), t.y.ToVector());
	}
	
	public static Pair<Triple> TangentTriples(this Triple.Direction dir)
	{
		Pair<Triple.Direction> t = Tangents(dir);
		return new Pair<Triple>(t.x.ToTriple(), t.y.ToTriple());
	}
	
	public static bool OrthogonalTo(this Triple.Direction d1, Triple.Direction d2)
	{
		return d1.ToTriple().OrthogonalTo(d2);
	}
	public static bool OrthogonalTo(this Triple d1, Triple.Direction d2)
	{
		return d1.OrthogonalTo(d2.ToTriple());
	}
	public static bool OrthogonalTo(this Triple.Direction d1, Triple d2)
	{
		return d1.ToTriple().OrthogonalTo(d2);
	}

	/// <summary>
	/// Each per-axis product must be zero, i.e. no axis is nonzero in both: (1,0,0) and (0,2,3)
	/// give true, and the zero triple that MAX maps to passes against anything.
	/// </summary>
	public static bool OrthogonalTo(this Triple t1, Triple t2)
	{
		return t1.x * t2.x == 0 && t1.y * t2.y == 0 && t1.z *t2.z == 0;		
	}

	public static bool ParallelTo(this Triple.Direction d1, Triple.Direction d2)
	{
		return d1.Equals(d2) || d1.Invert().Equals(d2);
	}
	
	/// <summary>
	/// Exact equality or negation only: (1,0,0) and (2,0,0) are not parallel here.
	/// </summary>
	public static bool ParallelTo(this Triple t1, Triple t2)
	{
		return t1.Equals(t2) || (-t1).Equals(t2);
	}
	
	public static List<Triple.Direction> OrthogonalDirections(this Triple.Direction dir)
	{
		List<Triple.Direction> result = new List<Triple.Direction>();
		
		for(Triple.Direction d = Triple.Direction.Up; d < Triple.Direction.MAX; d++)
		{
			if(dir.OrthogonalTo(d))
			{
				result.Add(d);
			}
		}		
		return result;
	}
		
	/// <summary>
	/// North gives South; MAX maps to the zero triple, stays zero and returns as MAX.
	/// </summary>
	public static Triple.Direction Invert(this Triple.Direction t)
	{
		return (-t.ToTriple()).ToDirection();
	}
	
	//http://answers.unity3d.com/questions/11363/distance-between-a-3d-point-and-line-segment-distanc.html
	//Vector3 segment distance
	public static float PointSegmentDistance(Vector3 P, Vector3 P0, Vector3 P1) 
	{
	    // dot<=0 puts the nearest point at P0, dot>=|st|² at P1, and otherwise at t=dot/|st|².
	    // P0=(0,0,0), P1=(2,0,0), P=(1,1,0): dot 2, len 4, t 0.5, distance 1.
	    var st = P1 - P0;
		var ph = P - P0;
		var dot = Vector3.Dot(ph, st);
		if (dot <= 0) 
		{
			return Vector3.Distance(P, P0);
		}
		

		var len = Vector3.Dot(st, st);
		if (len <= dot) 
		{
			return Vector3.Distance(P, P1);
		} 
		else 
		{		
			var t = dot / len;
			var pb = P0 +  t * st;
			return Vector3.Distance(P, pb);
		}
	}
	
	
	/// <summary>
	/// x is East, y Up, z North; MAX gives (0,0,0).
	/// </summary>
	public static Triple ToTriple(this Triple.Direction dir)
	{	
		switch(dir)
		{
			case Triple.Direction.Up:  	return new Triple(0,1,0);
			case Triple.Direction.Down:  	return new Triple(0,-1,0);
			case Triple.Direction.North:  	return new Triple(0,0,1);
			case Triple.Direction.South:  	return new Triple(0,0,-1);
			case Triple.Direction.East:  	return new Triple(1,0,0);
			case Triple.Direction.West:  	return new Triple(-1,0,0);
		}	
		return new Triple(0,0,0);
	}
	
	
	
	
	
	/// <summary>
	/// Turns the receiver a quarter turn about axis per step, via receiver × axis; -1 becomes 3. Up
	/// around East once gives South; a receiver parallel to axis gives MAX for any positive amount.
	/// </summary>
	public static Triple.Direction RotateAround(this Triple.Direction dir, Triple.Direction axis, int amount)
	{
		for(; amount < 0; amount += 4);
		Triple.Direction tmp = dir;
		for(int i = 0; i < amount; i++)
		{
			tmp = Triple.Cross(tmp.ToTriple(), axis.ToTriple()).ToDirection();			
		}
		return tmp;
	}
	
	/// <summary>
	/// Anything but the six unit triples, such as (0,0,0) or (2,0,0), returns MAX.
	/// </summary>
	public static Triple.Direction ToDirection(this Triple t)
	{
		for(Triple.Direction d = Triple.Direction.Up; d < Triple.Direction.MAX; d++ )
		{
			if(t.Equals(d.ToTriple()))
			{
				return d;
			}
		}
		return Triple.Direction.MAX;
	}

	public static Triple.Direction ParallelTransport(this Triple.Direction v, Triple.Direction oldaxis, Triple.Direction newaxis)
	{
		return v.ToTriple().ParallelTransport(oldaxis.ToTriple(), newaxis.ToTriple()).ToDirection();
	}
	
	/// <summary>
	/// Up × East gives South; parallel directions give zero, hence MAX.
	/// </summary>
	public static Triple.Direction Cross(this Triple.Direction a, Triple.Direction b)
	{
		return Triple.Cross(a.ToTriple(), b.ToTriple()).ToDirection();
	}
	
	//parallel transport on a grid along a given vector
	public static Triple ParallelTransport(this Triple v, Triple oldaxis, Triple newaxis)
	{
		// temp = oldaxis × newaxis is the axis of the quarter turn from old to new; a v along temp
		// stays, and any other v becomes temp × v. From Up to North, temp is East and Up becomes
		// North. Opposite axes make temp zero, and the result is then (0,0,0).
		if(oldaxis.Equals(newaxis))
			return v;
		
		Triple temp = Triple.Cross(oldaxis,newaxis);
		
		if(ParallelTo(temp, v))
		{
			return v;
		}

		return Triple.Cross(temp, v);

	}//ParallelTransport

	public static Vector3 ToVector(this Triple.Direction dir)
	{
		Triple t = dir.ToTriple();
		return new Vector3(t.x,t.y,t.z);
	}
	
	/// <summary>
	/// Subtracts the part of p-p1 along p2-p1, leaving the perpendicular to the unbounded line.
	/// </summary>
	public static float DistanceFromLine(this Vector3 p, Vector3 p1, Vector3 p2)
	{
		Vector3 l = p2 - p1;
		return ((p-p1)-Vector3.Project(p-p1, l)).magnitude;
	}
	
	public static Color ToColor(this Vector3 v)
	{
		return new Color(v.x,v.y,v.z,0);
	}

	
	
	

}//Extensions
