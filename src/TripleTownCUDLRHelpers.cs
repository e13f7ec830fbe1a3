/*
 * Registers remote console commands through CUDLR's Command attribute; each one changes saved game
 * state directly by skipping the tutorial, granting unlimited moves, or adding coins or moves. The
 * numeric commands share GetIntParameter, which logs a usage or parse message and throws
 * UnityException. Each caller catches that exception, so bad input leaves only a log line.
 */
using UnityEngine;
using CUDLR;

// commands should _not_ be in namespace
// [Command] must be static

/// <summary>
/// Remote console commands for testing
/// </summary>
public static class TripleTownCUDLRHelpers
{
	[Command("skip tutorial", "skips tutorial", true)]
	public static void SkipTutorial()
	{
		GameState.Instance.IsTutorialRequested = false;
		GameState.IsTutorialDone = true;
		GameGrid.Instance.runTutorial = false;
		GameGrid.Instance.SaveGame(false);
		// The game is saved before the gameboard scene reloads, so the board starts without the
		// tutorial.
		Application.LoadLevel("gameboard");
		Debug.Log("Skipped tutorial");
	}
	
	[Command("unlock ut", "unlocks unlimited turns without making an IAP", true)]
	public static void UnlockUT()
	{
		GameState.Instance.HasUnlimitedMoves = true;
		Debug.Log("Unlocked UT");
	}
	
	[Command("add coins", "'add coins X' adds X coins to the player", true)]
	public static void AddCoins(string[] args)
	{
		try {
			
			int inc = GetIntParameter(args, "add coins");
			int before = GameState.Instance.Gold;
			int after = before + inc;
			// The stored value is clamped at zero, but the log shows the unclamped sum; for
			// example, 5 coins plus -8 stores 0 and logs "Coins 5 + -8 = -3".
			GameState.Instance.Gold = Mathf.Max(0, after);
			Debug.Log("Coins " + before + " + " + inc + " = " + after);
			
		} catch (UnityException) {}
	}
	
	[Command("add moves", "'add moves X' adds X moves to the player", true)]
	public static void AddMoves(string[] args)
	{
		// This check only logs; the moves are still added below.
		if(GameState.Instance.HasUnlimitedMoves)
		{
			Debug.Log("already have unlimited moves, no need to add moves");
		}
		try {
			
			int inc = GetIntParameter(args, "add moves");
			int before = GameState.Instance.MovesRemaining;
			int after = before + inc;
			GameState.Instance.MovesRemaining = Mathf.Max(0, after);
			Debug.Log("Moves " + before + " + " + inc + " = " + after);
			
		} catch (UnityException) {}
	}
	
	/// <summary>
	/// Only the first argument is read and any others are ignored.
	/// </summary>
	private static int GetIntParameter(string[] parameters, string commandName)
	{
		if (parameters == null || parameters.Length == 0) {
			Debug.Log("usage: '" + commandName + " X' where X is an integer");
			throw new UnityException("no int parameter candidate found");
		}
		
		int value = 0;
		if (!int.TryParse(parameters[0], out value)) {
			string error = commandName + " value \"" + parameters[0] + "\" not recognised. please use integer";
			Debug.Log(error);
			throw new UnityException(error);
		}
		
		return value;
	}
}
