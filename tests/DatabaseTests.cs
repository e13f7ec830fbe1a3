/*
 * Reads the tables MainDatabase builds directly, with no engine or game running, through GetSubDB
 * by name or index and the typed value getters. The tests check that a mode's clone of the piece
 * table keeps its own overrides and the base order. They also check that a clone adds or drops
 * pieces only in itself, and how lookups and type mismatches fall back.
 */
using System;
using Xunit;

namespace Tests
{
	// The tables as src/MainDatabase.cs builds them.
	public class DatabaseTests
	{
		/// <summary>
		/// xUnit creates a new class instance for each test, so each test gets a database built on
		/// its own.
		/// </summary>
		readonly Database db = new MainDatabase().DB;

		/// <summary>
		/// Looks a piece up inside a mode's table. A missing piece name gives null, which the
		/// removed-piece checks rely on, but the chained call would throw if the mode name itself
		/// were missing.
		/// </summary>
		Database Piece(string mode, string piece)
		{
			return db.GetSubDB(mode).GetSubDB(piece);
		}

		[Fact]
		public void ModeOverridesStayInTheirMode()
		{
			// robinbear's own hut and bear...
			Assert.Equal(40, Piece("robinbear", "item_hut").GetIntValue("start_distribution", -1));
			Assert.Equal(5, Piece("robinbear", "item_hut").GetIntValue("max_at_start", -1));
			Assert.Equal(40, Piece("robinbear", "item_bear").GetIntValue("spawn", -1));
			// ...leave the base table and the other clone as they were.
			Assert.Equal(5, Piece("gamepieces", "item_hut").GetIntValue("start_distribution", -1));
			Assert.Equal(2, Piece("gamepieces", "item_hut").GetIntValue("max_at_start", -1));
			Assert.Equal(50, Piece("gamepieces", "item_bear").GetIntValue("spawn", -1));
			Assert.Equal(5, Piece("lakesclassic", "item_hut").GetIntValue("start_distribution", -1));
		}

		[Fact]
		public void ClonesKeepTheBasePiecesAndTheirOrder()
		{
			Database gamepieces = db.GetSubDB("gamepieces");
			Database robinbear = db.GetSubDB("robinbear");
			Assert.Equal(5, Piece("robinbear", "item_grass").GetIntValue("score", -1));
			Assert.Equal("item_bush", Piece("lakesclassic", "item_grass").GetStringValue("build"));
			// The copied hut sits where the base one was; the mode's new piece comes last.
			for (int i = 0; i < 4; i++)
				Assert.Equal(gamepieces.GetSubDB(i).DBName, robinbear.GetSubDB(i).DBName);
			Assert.Equal("item_hut", robinbear.GetSubDB(3).DBName);
			Assert.Equal("item_robinbear", robinbear.GetSubDB(robinbear.GetNumSubDB() - 1).DBName);
		}

		[Fact]
		public void RemovedAndAddedPiecesBelongToOneTableOnly()
		{
			Assert.Null(Piece("robinbear", "item_ninja"));
			Assert.NotNull(Piece("gamepieces", "item_ninja"));
			Assert.NotNull(Piece("lakesclassic", "item_ninja"));
			Assert.NotNull(Piece("lakesclassic", "item_lake"));
			Assert.Null(Piece("gamepieces", "item_lake"));
			Assert.Null(Piece("gamepieces", "item_robinbear"));
		}

		[Fact]
		public void ReplaceAddsAMissingKeyAndReadsTheClonedBear()
		{
			Database robin = Piece("robinbear", "item_robinbear");
			Assert.Equal(4, robin.GetIntValue("max_at_start", -1));
			Assert.Equal(15, robin.GetIntValue("start_at_round", -1));
			Assert.Equal(80, robin.GetIntValue("start_distribution", -1));
		}

		[Fact]
		public void LookupByIndexAndName()
		{
			// The top level holds these eight tables in this order. An index past the end, a
			// negative index and a name differing only in case all read as null.
			string[] top = { "gamepieces", "lakesclassic", "robinbear", "bearattack", "boomtown", "ranks", "store", "store_boomtown" };
			Assert.Equal(top.Length, db.GetNumSubDB());
			for (int i = 0; i < top.Length; i++)
				Assert.Same(db.GetSubDB(top[i]), db.GetSubDB(i));
			Assert.Null(db.GetSubDB(top.Length));
			Assert.Null(db.GetSubDB(-1));
			Assert.Null(db.GetSubDB("GamePieces"));
			// A table with no children reports a count of 0 rather than failing.
			Assert.Equal(0, db.GetSubDB("store_boomtown").GetSubDB("debug").GetNumSubDB());
		}

		[Fact]
		public void EntriesAreReadAsTheTypeTheyWereStoredAs()
		{
			Database coins = db.GetSubDB("store").GetSubDB("group1").GetSubDB("item_clocktower");
			Database paid = db.GetSubDB("store").GetSubDB("group1").GetSubDB("item_clocktower2");
			Assert.Equal(950, coins.GetIntValue("price", 0));
			// A money price is a float: as an int it reads as the default.
			Assert.Equal(0, paid.GetIntValue("price", 0));
			Assert.True(paid.HasString("storepurchase"));
			Assert.Equal("unlimited", paid.GetStringValue("storepurchase"));
			// An int is not a string.
			Assert.Equal(String.Empty, coins.GetStringValue("storepurchase"));
			Assert.Equal(String.Empty, coins.GetStringValue("price"));
		}
	}
}
