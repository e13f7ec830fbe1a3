using System.Collections.Generic;

namespace VeldeNia.Tiles
{
	/// <summary>
	/// A grid cell, or an offset between cells. Compares by value.
	/// </summary>
	public struct Point
	{
		public int x;
		public int y;

		public Point(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		// Right, left, up, down: the cells sharing an edge with (0,0)
		private static readonly Point[] s_neighbour4 = {
			new Point(1, 0), new Point(-1, 0), new Point(0, 1), new Point(0, -1)
		};

		public static IEnumerable<Point> neighbour4
		{
			get { return s_neighbour4; }
		}

		public static Point operator +(Point a, Point b)
		{
			return new Point(a.x + b.x, a.y + b.y);
		}

		public static bool operator ==(Point a, Point b)
		{
			return a.x == b.x && a.y == b.y;
		}

		public static bool operator !=(Point a, Point b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return obj is Point && this == (Point)obj;
		}

		public override int GetHashCode()
		{
			return (x * 397) ^ y;
		}

		public override string ToString()
		{
			return "(" + x + "," + y + ")";
		}
	}

	/// <summary>
	/// Value equality for sets and dictionaries of points.
	/// </summary>
	public class PointSetComparer : IEqualityComparer<Point>
	{
		public bool Equals(Point a, Point b)
		{
			return a == b;
		}

		public int GetHashCode(Point p)
		{
			return p.GetHashCode();
		}
	}
}
