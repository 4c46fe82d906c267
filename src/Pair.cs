/*
 * Immutable pair of two values of one type, used for tangent directions and normal vectors; Equals
 * compares both items in order.
 */
using System;

[Serializable]
public struct Pair<T> 
{
    private readonly T __x;
    private readonly T __y;
	
	public Pair(T _x, T _y) 
	{
		this.__x = _x;
		this.__y = _y;
	}
	
	public T x
	{
		get{ return __x;}		
	}
	
	public T y
	{
		get{ return __y;}		
	}
	
	public override string ToString()
    {
        return "(" + this.x.ToString() + "," + this.y.ToString() + ")";
    }
	
	public bool Equals(Pair<T> other)
	{
		return ((this.x).Equals(other.x) && (this.y).Equals(other.y));
	}
	
}
