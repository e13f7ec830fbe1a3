/*
 * Button that requests the tutorial, then reloads GameBoard.
 */
using UnityEngine;

public class ReplayTutorial : PushButton
{
	public override void DoButtonAction()
	{
		GameState.Instance.IsTutorialRequested = true ;
		Application.LoadLevel("GameBoard");
		base.DoButtonAction();

	}
}
