/*
 * Integer 3D grid vector as an immutable value type, with arithmetic operators, the cross product,
 * projections onto axis directions, quarter-turn rotation and distance helpers. Direction names
 * the six unit axes that ToTriple and ToDirection map to and from. Fields are readonly, so every
 * operation returns a new Triple.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public struct Triple
{
	public readonly int x,y,z;
	public Triple(int _x, int _y, int _z)
	{
		this.x = _x;
		this.y = _y;
		this.z = _z;
	}
	
	public static readonly Triple FarAway = new Triple(1000,1000,1000);
	
	/// <summary>
	/// Applies rx quarter turns about x, then ry about y, then rz about z, then mirrors x if flip;
	/// counts at or below zero do nothing. One x turn maps (y,z) to (-z,y): (0,1,0) with rx=1 gives
	/// (0,0,1).
	/// </summary>
	public Triple Rotate(int rx, int ry, int rz, bool flip)
	{
		
		int ax = this.x;
		int ay = this.y;
		int az = this.z;
		
		for(int j_ = 0; j_ < rx; j_++)
		{
			int newz = ay; ay = -az;az = newz;
		}
		
		
		for(int j_ = 0; j_ < ry; j_++)
		{
			int newx = az; az = -ax;ax = newx;		
		}
		
		for(int j_ = 0; j_ < rz; j_++)
		{
			int newy = ax; ax = -ay;ay = newy;		
		}
		
		if(flip)
		{
			ax = -ax;
		}
		return new Triple(ax,ay,az);

	}
	
				
	public Vector3 ToVector()
	{
		return new Vector3(x,y,z);
	}
	
	/// <summary>
	/// Triple is a struct, so this returns a boxed copy.
	/// </summary>
	public object Clone()
	{
		return this;
	}
	
	[Serializable]
	public enum Direction{Up,Down,North,South,East,West, MAX};
	
	public static Triple zero = new Triple(0,0,0);
	
	/// <summary>
	/// Succeeds only when a and b differ on exactly one axis: it then returns that distance and the
	/// direction from a to b, e.g. (0,0,0) to (0,3,0) gives 3 and Up. Equal points or a diagonal
	/// return -1 with MAX.
	/// </summary>
	public static int HandleDistance(Triple a, Triple b, out Direction directionfromAtoB)
	{
		directionfromAtoB = Direction.MAX;
		int zerocount = 0;
		int result = 0;
		if(a.x == b.x)
		{
			zerocount++;
		}
		else
		{
			result = Mathf.Abs(a.x - b.x);
			if(a.x < b.x)
				directionfromAtoB = Direction.East;
			else
				directionfromAtoB = Direction.West;
		}
		
		if(a.y  == b.y)
		{
			zerocount++;
		}
		else
		{
			result = Mathf.Abs(a.y - b.y);			
			if(a.y < b.y)
				directionfromAtoB = Direction.Up;
			else
				directionfromAtoB = Direction.Down;
		}
		
		if(a.z  == b.z)
		{
			zerocount++;
		}
		else
		{
			result = Mathf.Abs(a.z - b.z);
			if(a.z < b.z)
				directionfromAtoB = Direction.North;
			else
				directionfromAtoB = Direction.South;
		}
		
		if(zerocount == 2)
		{
			return result;
		}
		directionfromAtoB = Direction.MAX;

		return -1;		
	}

	public static int ManhattanDistance(Triple a, Triple b)
	{	
		return (b-a).ManhattanSize();
	}
	
	public int ManhattanSize()
	{
		return Mathf.Abs(x) + Mathf.Abs(y) + Mathf.Abs(z);	
	}
	
	public int Trace()
	{
		return x+y+z;
	}
	
	/// <summary>
	/// The part along the direction's axis, the same for both signs: (3,4,5) onto West gives
	/// (3,0,0).
	/// </summary>
	public Triple ProjectOnto(Direction dir)
	{
		Triple v = dir.ToTriple();
		return new Triple(x*v.x*v.x,y*v.y*v.y,z*v.z*v.z);
	}
	
	/// <summary>
	/// Keeps the other two axes: (3,4,5) with North gives (3,4,0).
	/// </summary>
	public Triple OrthoComponentTo(Direction dir)
	{
		return this - this.ProjectOnto(dir);
	}
	
	public bool Equals(Triple other)
	{
		return (this.x == other.x) && (this.y == other.y) && (this.z == other.z);
	}
	
	public override string ToString()
    {
        return "(" + x.ToString() + "," + y.ToString() + "," + z.ToString() + ")";
    }
	
	/// <summary>
	/// The six face neighbours, optionally preceded by this cell; no bounds are applied.
	/// </summary>
	public List<Triple> Neighbours(bool includethis)
	{
		List<Triple> result = new List<Triple>();
		
		if(includethis) result.Add(this);
		
		result.Add(new Triple(x+1,y  ,z  ));		
		result.Add(new Triple(x-1,y  ,z  ));
		result.Add(new Triple(x  ,y+1,z  ));		
		result.Add(new Triple(x  ,y-1,z  ));
		result.Add(new Triple(x  ,y  ,z+1 ));
		result.Add(new Triple(x  ,y  ,z-1 ));
		return result;
	}
	
	/// <summary>
	/// One step along d, the same as adding d.ToTriple(); MAX gives (0,0,0).
	/// </summary>
	public Triple Move(Direction d)
	{
		switch(d)
		{
		case Direction.Up: return new Triple(x, y+1, z);
		case Direction.Down: return new Triple(x, y-1, z);
		case Direction.North: return new Triple(x, y, z+1);
		case Direction.South: return new Triple(x, y, z-1);
		case Direction.East: return new Triple(x+1, y, z);
		case Direction.West: return new Triple(x-1, y, z);
		}
		return new Triple();
	}
	
	/// <summary>
	/// Standard cross-product formula on integers: (0,1,0)×(1,0,0) gives (0,0,-1).
	/// </summary>
	public static Triple Cross(Triple t1, Triple t2)
	{
		return new Triple(t1.y*t2.z-t1.z*t2.y,t1.z*t2.x-t2.z*t1.x,t1.x*t2.y-t2.x*t1.y);
	}
	
	public static Triple operator +(Triple t1, Triple t2)
	{
		return new Triple(t1.x+t2.x,t1.y+t2.y,t1.z+t2.z);
	}
	
	public static Triple operator -(Triple t1, Triple t2)
	{
		return new Triple(t1.x-t2.x,t1.y-t2.y,t1.z-t2.z);
	}
	
	public static Triple operator *(int s, Triple t)
	{
		return new Triple(s*t.x, s*t.y, s*t.z);
	}
	
	public static Triple operator *(Triple t, int s)
	{
		return new Triple(s*t.x, s*t.y, s*t.z);
	}
	
	public static Triple operator -(Triple t)
	{
		return new Triple(-t.x, -t.y, -t.z);
	}
	
}//struct Triple
