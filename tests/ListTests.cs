/*
 * Tests the tile library's List, Stack and Queue, whose entries derive from List.Element, and its
 * RegionMap grouping of grid cells. Item carries an int so that order can be read back. Value maps
 * a null element to a null int, so an empty container's answer fits into the same expected array.
 * Enumerate walks a list through ResetEnumeration, NextEnumeration and GetCurrentEnumeration.
 * RegionMapTests builds its regions once per test instance from a small character grid, then
 * checks sizes, lookups and single-seed fills.
 */
using System.Collections.Generic;
using System.Linq;
using VeldeNia.Tiles;
using Xunit;

namespace Tests
{
	public class ListTests
	{
		class Item : List.Element
		{
			public int value;
			public Item(int v) { value = v; }
		}

		/// <summary>
		/// Null stands for an empty container here: Stack.Pop and Queue.GetNext are expected to
		/// return null once their three items are gone.
		/// </summary>
		static int? Value(List.Element e)
		{
			return e == null ? (int?)null : ((Item)e).value;
		}

		static List<int> Enumerate(List list)
		{
			List<int> values = new List<int>();
			// ResetEnumeration returns false on an empty list, so the loop is skipped and an empty
			// result comes back.
			if (list.ResetEnumeration()) {
				while (list.NextEnumeration())
					values.Add(((Item)list.GetCurrentEnumeration()).value);
			}
			return values;
		}

		[Fact]
		public void StackIsLastInFirstOut()
		{
			Stack stack = new Stack();
			for (int i = 1; i <= 3; i++)
				stack.Push(new Item(i));
			// Four pops from three items: the fourth must give null, so the sequence 3, 2, 1, null
			// checks both the order and the empty case.
			Assert.Equal(new int?[] { 3, 2, 1, null }, Enumerable.Range(0, 4).Select(i => Value(stack.Pop())));
			Assert.True(stack.IsEmpty);
		}

		[Fact]
		public void QueueIsFirstInFirstOut()
		{
			Queue queue = new Queue();
			for (int i = 1; i <= 3; i++)
				queue.Add(new Item(i));
			Assert.Equal(new int?[] { 1, 2, 3, null }, Enumerable.Range(0, 4).Select(i => Value(queue.GetNext())));
			Assert.True(queue.IsEmpty);
		}

		[Fact]
		public void EnumerationSurvivesRemovingTheCurrentElement()
		{
			List list = new List();
			// An empty list reports false from both calls before anything is inserted.
			Assert.False(list.ResetEnumeration());
			Assert.False(list.NextEnumeration());
			for (int i = 1; i <= 5; i++)
				list.InsertTail(new Item(i));
			list.InsertHead(new Item(0));
			list.ResetEnumeration();
			while (list.NextEnumeration()) {
				Item item = (Item)list.GetCurrentEnumeration();
				// The walk removes the even values 0, 2 and 4, the head among them, while it is
				// still running. The later assertions expect 1, 3, 5 with the new head 1 and the
				// tail 5.
				if (item.value % 2 == 0)
					list.Remove(item);
			}
			Assert.Equal(new[] { 1, 3, 5 }, Enumerate(list));
			Assert.Equal(1, Value(list.GetHead()));
			Assert.Equal(5, Value(list.GetTail()));
		}
	}

	public class RegionMapTests
	{
		// x is the column, y the row; (1,2) touches the first group only at a corner.
		static readonly string[] grid = {
			"AA.A",
			"A..A",
			".A.A",
		};

		static bool IsA(int x, int y)
		{
			// Coordinates outside the 4 by 3 grid read as not A rather than throwing an index
			// error.
			return y >= 0 && y < grid.Length && x >= 0 && x < grid[y].Length && grid[y][x] == 'A';
		}

		/// <summary>
		/// xUnit makes a new instance for each test, so every test gets freshly built regions.
		/// </summary>
		readonly List<RegionMap.Region> regions = RegionMap.Create(4, 3, IsA).ToList();

		[Fact]
		public void LikeCellsGroupByEdges()
		{
			// Traced on the grid, (0,0), (1,0) and (0,1) form the first group of 3, and (1,2)
			// stands alone. Column x=3 forms the third group. The order asserted is the order in
			// which Create yields the groups.
			Assert.Equal(new[] { 3, 1, 3 }, regions.Select(r => r.CellCount));
			Assert.Equal(2, regions.AllRegionsOfSizeOrGreater(2).Count());
			Assert.Equal(3, regions.AllRegionsOfSizeOrGreater(1).Count());
		}

		[Fact]
		public void FindsTheRegionHoldingACell()
		{
			Assert.Same(regions[0], regions.FindRegionContaining(new Point(0, 1)));
			Assert.Same(regions[0], regions.FindRegionContaining(new Point(1, 0)));
			Assert.Same(regions[1], regions.FindRegionContaining(new Point(1, 2)));
			Assert.Same(regions[2], regions.FindRegionContaining(new Point(3, 2)));
			// (2,0) is '.', so no region holds it and null comes back.
			Assert.Null(regions.FindRegionContaining(new Point(2, 0)));
		}

		[Fact]
		public void ASeedOutsideTheTestGivesAnEmptyRegion()
		{
			// (2,0) fails IsA, so its seed grows nothing, while (3,1) fills the three-cell column
			// at x=3.
			Assert.Equal(0, RegionMap.CreateRegionFromSeed(2, 0, IsA).CellCount);
			Assert.Equal(3, RegionMap.CreateRegionFromSeed(3, 1, IsA).CellCount);
		}
	}
}
