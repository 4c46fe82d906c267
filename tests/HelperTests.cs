/*
 * Pins down the grid and math helpers with fixed worked cases: Triple arithmetic on an integer
 * grid, Direction algebra with MAX as the no-direction result, and the vector, text, matrix and
 * Pair helpers. Several cases show what a helper gives on zero, parallel or mismatched input.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Direction = Triple.Direction;

public class HelperTests
{
	[Fact]
	public void TripleGridArithmetic()
	{
		Triple a = new Triple(1, 2, 3);
		Assert.Equal(new Triple(5, 7, 9), a + new Triple(4, 5, 6));
		Assert.Equal(new Triple(3, 3, 3), new Triple(4, 5, 6) - a);
		Assert.Equal(new Triple(2, 4, 6), 2 * a);
		Assert.Equal(new Triple(2, 4, 6), a * 2);
		Assert.Equal(new Triple(-1, -2, -3), -a);
		Assert.Equal(new Triple(0, 0, 1), Triple.Cross(new Triple(1, 0, 0), new Triple(0, 1, 0)));
		
		// East is +x, West -x, Up +y, North +z and South -z; Move adds one step, while MAX returns
		// the zero triple rather than the start.
		Assert.Equal(new Triple(1, 3, 3), a.Move(Direction.Up));
		Assert.Equal(new Triple(0, 2, 3), a.Move(Direction.West));
		Assert.Equal(new Triple(0, 0, 0), a.Move(Direction.MAX));
		
		// The flag puts the cell itself first, followed by +x, -x, +y, -y, +z and -z.
		List<Triple> n = a.Neighbours(true);
		Assert.Equal(new[]{ a, new Triple(2, 2, 3), new Triple(0, 2, 3), new Triple(1, 3, 3), new Triple(1, 1, 3), new Triple(1, 2, 4), new Triple(1, 2, 2) }, n);
		Assert.Equal(6, a.Neighbours(false).Count);
		
		Assert.Equal(new Triple(0, 0, 1), new Triple(0, 1, 0).Rotate(1, 0, 0, false));
		Assert.Equal(new Triple(0, 1, 0), new Triple(1, 0, 0).Rotate(0, 0, 1, false));
		Assert.Equal(new Triple(1, 0, 0), new Triple(0, 0, 1).Rotate(0, 1, 0, false));
		Assert.Equal(new Triple(-1, 0, 0), new Triple(1, 0, 0).Rotate(-1, 0, 0, true));
		
		// Returns the steps and the direction when the cells differ along one axis only: 5-2 gives
		// 3 steps Up, and 3-1 gives 2 steps South; two differing axes or the same cell give -1
		// with MAX.
		Assert.Equal(3, Triple.HandleDistance(a, new Triple(1, 5, 3), out Direction d));
		Assert.Equal(Direction.Up, d);
		Assert.Equal(2, Triple.HandleDistance(a, new Triple(1, 2, 1), out d));
		Assert.Equal(Direction.South, d);
		Assert.Equal(-1, Triple.HandleDistance(a, new Triple(2, 3, 3), out d));
		Assert.Equal(Direction.MAX, d);
		Assert.Equal(-1, Triple.HandleDistance(a, a, out d));
		
		// |0-1| + |5-2| + |-1-3| = 1 + 3 + 4 = 8.
		Assert.Equal(8, Triple.ManhattanDistance(a, new Triple(0, 5, -1)));
	}
	
	[Fact]
	public void ProjectOntoNegativeDirection()
	{
		Triple a = new Triple(3, 4, 5);
		// Projecting onto a negative direction keeps the coordinate's own sign, so onto West x
		// stays 3, not -3; the ortho part drops that axis whatever its value.
		Assert.Equal(new Triple(3, 0, 0), a.ProjectOnto(Direction.West));
		Assert.Equal(new Triple(0, 0, 5), a.ProjectOnto(Direction.South));
		Assert.Equal(new Triple(0, 4, 5), a.OrthoComponentTo(Direction.West));
		Assert.Equal(new Triple(0, 4, 5), new Triple(7, 4, 5).OrthoComponentTo(Direction.West));
	}
	
	[Fact]
	public void DirectionAlgebra()
	{
		for(Direction d = Direction.Up; d < Direction.MAX; d++)
		{
			Assert.Equal(d, d.ToTriple().ToDirection());
		}
		Assert.Equal(Direction.MAX, new Triple(1, 1, 0).ToDirection());
		Assert.Equal(new Triple(0, 0, 0), Direction.MAX.ToTriple());
		
		// (1,0,0) × (0,1,0) = (0,0,1), which is North; opposite directions have no cross product,
		// so the result is MAX.
		Assert.Equal(Direction.North, Direction.East.Cross(Direction.Up));
		Assert.Equal(Direction.MAX, Direction.Up.Cross(Direction.Down));
		
		// The count is in quarter turns about the axis: 1 takes Up to South, -1 to North and 2 to
		// Down; turning about itself gives MAX.
		Assert.Equal(Direction.South, Direction.Up.RotateAround(Direction.East, 1));
		Assert.Equal(Direction.North, Direction.Up.RotateAround(Direction.East, -1));
		Assert.Equal(Direction.Down, Direction.Up.RotateAround(Direction.East, 2));
		Assert.Equal(Direction.MAX, Direction.Up.RotateAround(Direction.Up, 1));
		
		Assert.Equal(Direction.West, Direction.East.Invert());
		Assert.Equal(Direction.MAX, Direction.MAX.Invert());
		
		Assert.Equal(new Pair<Direction>(Direction.North, Direction.East), Direction.Up.Tangents());
		Assert.Equal(new Pair<Direction>(Direction.North, Direction.Down), Direction.East.Tangents());
		Assert.Equal(new Pair<Direction>(Direction.Up, Direction.Up), Direction.MAX.Tangents());
		Assert.Equal(new[]{ Direction.North, Direction.South, Direction.East, Direction.West }, Direction.Up.OrthogonalDirections());
		
		// Transporting from East to Up turns East into Up, leaves North (which lies across both)
		// unchanged, and changes nothing when the two directions match.
		Assert.Equal(Direction.Up, Direction.East.ParallelTransport(Direction.East, Direction.Up));
		Assert.Equal(Direction.North, Direction.North.ParallelTransport(Direction.East, Direction.Up));
		Assert.Equal(Direction.West, Direction.West.ParallelTransport(Direction.Up, Direction.Up));
	}
	
	[Fact]
	public void VectorHelpers()
	{
		List<Vector3> points = MyExtensions.PointsOnSphere(5, 2);
		Assert.Equal(5, points.Count);
		Assert.All(points, p => Assert.Equal(2, p.magnitude, 3));
		Assert.Empty(MyExtensions.PointsOnSphere(0, 2));
		
		// Angles are in radians and positive is counterclockwise: a quarter turn takes (1,0) to
		// (0,1), and a half turn about (1,1) takes (2,1) to (0,1).
		Vector2 r = new Vector2(1, 0).Rotate(Mathf.PI / 2);
		Assert.Equal(0, r.x, 4);
		Assert.Equal(1, r.y, 4);
		r = new Vector2(2, 1).RotateAbout(new Vector2(1, 1), Mathf.PI);
		Assert.Equal(0, r.x, 4);
		Assert.Equal(1, r.y, 4);
		
		Vector3 v = new Vector3(0, 3, 1);
		// Two unit vectors at right angles to v and to each other; for the zero vector the first
		// one is zero too.
		Pair<Vector3> n = v.GetNormalVectors();
		Assert.Equal(1, n.x.magnitude, 4);
		Assert.Equal(1, n.y.magnitude, 4);
		Assert.Equal(0, Vector3.Dot(n.x, v), 4);
		Assert.Equal(0, Vector3.Dot(n.y, v), 4);
		Assert.Equal(0, Vector3.Dot(n.x, n.y), 4);
		Assert.Equal(0, new Vector3().GetNormalVectors().x.magnitude, 4);
		
		Vector3 p0 = new Vector3(0, 0, 0), p1 = new Vector3(2, 0, 0);
		// The segment distance is measured to its nearest point, so points past either end measure
		// to p0 or p1, √2 here; DistanceFromLine uses the whole line, giving 1 for (5,1,0).
		Assert.Equal(Mathf.Sqrt(2), MyExtensions.PointSegmentDistance(new Vector3(-1, 1, 0), p0, p1), 4);
		Assert.Equal(Mathf.Sqrt(2), MyExtensions.PointSegmentDistance(new Vector3(3, 1, 0), p0, p1), 4);
		Assert.Equal(1, MyExtensions.PointSegmentDistance(new Vector3(1, 1, 0), p0, p1), 4);
		Assert.Equal(1, new Vector3(5, 1, 0).DistanceFromLine(p0, p1), 4);
		
		Color c = new Vector3(0.1f, 0.2f, 0.3f).ToColor();
		Assert.Equal(new[]{ 0.1f, 0.2f, 0.3f, 0 }, new[]{ c.r, c.g, c.b, c.a });
	}
	
	[Fact]
	public void TextAndMatrixHelpers()
	{
		// ToStringRep sorts the list in place before joining with commas; FromStringRep parses it
		// back, and an empty field throws FormatException.
		List<int> items = new List<int>{ 3, 1, 2 };
		Assert.Equal("1,2,3", items.ToStringRep());
		Assert.Equal(new[]{ 1, 2, 3 }, items);
		Assert.Equal(items, items.ToStringRep().FromStringRep());
		Assert.Throws<FormatException>(() => "1,,2".FromStringRep());
		
		int[,] m = { { 0, 1 }, { 2, 4 } };
		// Works in place and returns the same array; {{0,1},{2,4}} reduces to the identity.
		Assert.Same(m, m.reduced_row_echelon());
		Assert.Equal(new int[,]{ { 1, 0 }, { 0, 1 } }, m);
		// In ints, dividing the row by its pivot 2 turns 3 into 1; an all-zero row stays
		// unchanged.
		Assert.Equal(new int[,]{ { 1, 1 } }, new int[,]{ { 2, 3 } }.reduced_row_echelon());
		Assert.Equal(new int[,]{ { 0, 0 } }, new int[,]{ { 0, 0 } }.reduced_row_echelon());
		
		Assert.Equal("1,2\n3,4", new int[,]{ { 1, 2 }, { 3, 4 } }.print_matrix());
		// The columns hold 3, 1 and 2 nonzeros, so two of them qualify.
		Assert.Equal(2, new int[,]{ { 1, 0, 2 }, { 3, 0, 0 }, { 4, 5, 6 } }.columns_with_more_than_one_nonzero());
		Assert.Equal("abc", new[]{ "a", "b", "c" }.concat());
		
		Assert.Equal("(1,2)", new Pair<int>(1, 2).ToString());
		Assert.True(new Pair<int>(1, 2).Equals(new Pair<int>(1, 2)));
		Assert.False(new Pair<int>(1, 2).Equals(new Pair<int>(2, 1)));
	}
}
