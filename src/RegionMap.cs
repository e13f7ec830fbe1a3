/*
 * Splits a grid into 4-connected regions of cells that pass a membership test, using breadth-first
 * flood fill. Create scans columns, then rows, and starts a fill at each member cell that is not
 * yet claimed. The closed set is shared across fills, so no cell appears in two regions. The
 * helpers look up the region holding a point or filter regions by size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeNia.Tiles; // for Point

public static class RegionMap
{
	public class Region
	{
		List<Point> m_cells = new List<Point>();

		public Region()
		{
		}
		public Region(IEnumerable<Point> points)
		{
			m_cells.AddRange(points);
		}

		public int CellCount 
		{
			get { return m_cells.Count; }
		}
		
		public Point this[int index]
		{
			get { return m_cells[index]; }
		}
		
		public IEnumerable<Point> Cells
		{
			get { return m_cells; }
		}

		internal void AddCell(Point newCell)
		{
			m_cells.Add(newCell);
		}
		
		// for debugging
		public override string ToString ()
		{
			return String.Join("-", m_cells.Select(cell => cell.ToString()).ToArray());
		}
	}

	/// <summary>
	/// Scans every region's cells in order and returns the first region that holds the point, or
	/// null if none does.
	/// </summary>
	public static Region FindRegionContaining(this IEnumerable<Region> map, Point pointToFind)
	{
		foreach (Region region in map)
		{
			for (int i = 0; i < region.CellCount; i++)
			{
				if (region[i] == pointToFind) return region;
			}
		}
		return null;
	}
		
	/// <summary>
	/// Returns an empty region when the seed fails the test; otherwise fills from the seed using a
	/// fresh closed set.
	/// </summary>
	public static Region CreateRegionFromSeed(int seedX, int seedY, Func<int,int,bool> membershipTest)
	{
		if (!membershipTest(seedX, seedY)) return new Region();

		ICollection<Point> closedList = new HashSet<Point>(new PointSetComparer());
		return CreateRegionFromSeed (seedX, seedY, membershipTest, closedList);
	}
	
	public static IEnumerable<Region> Create(int width, int height, Func<int,int,bool> membershipTest)
	{
		List<Region> ret = new List<Region>();
		
		ICollection<Point> closedList = new HashSet<Point>(new PointSetComparer());
		
		for (int i = 0; i < width; i++)
		{
			for (int j = 0; j < height; j++)
			{
				if (!membershipTest(i, j)) continue;
				
				Point possiblePoint = new Point(i, j);
				if (closedList.Contains(possiblePoint)) continue;
				
				Region newRegion = CreateRegionFromSeed(i, j, membershipTest, closedList);
				ret.Add(newRegion);
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// This is a lazy filter, so it is evaluated again each time the result is enumerated.
	/// </summary>
	public static IEnumerable<Region> AllRegionsOfSizeOrGreater(this IEnumerable<Region> map, int minimumRegionSize)
	{
		return map.Where(region => region.CellCount >= minimumRegionSize);
	}
	
	/// <summary>
	/// Cells are marked closed when they are queued rather than when dequeued, so no cell is queued
	/// twice. Neighbours are not bounds-checked, so membershipTest must return false for off-grid
	/// coordinates such as -1. Cells are added in breadth-first order, starting with the seed.
	/// </summary>
	private static Region CreateRegionFromSeed(int seedX, int seedY, Func<int, int, bool> membershipTest, ICollection<Point> closedList)
	{
		Region ret = new Region();
		
		Queue<Point> openList = new Queue<Point>();
		Point currentCell = new Point(seedX, seedY);
		openList.Enqueue(currentCell);
		closedList.Add(currentCell);
		
		while (openList.Any())
		{
			currentCell = openList.Dequeue();
			ret.AddCell(currentCell);
			
			foreach (Point neighbour in Point.neighbour4)
			{
				Point testPoint = currentCell + neighbour;
				if (closedList.Contains(testPoint)) continue;
				if (membershipTest(testPoint.x, testPoint.y))
				{
					openList.Enqueue(testPoint);
					closedList.Add(testPoint);
				}
			}
		}
		return ret;
	}
	
}
