/*
 * Button that destroys closeObject and flags Game Center as initialized.
 */
using UnityEngine;

class GameCenterFailure : PushButton
{
	public GameObject closeObject ;
	public override void DoButtonAction()
	{
		Object.DestroyObject(closeObject) ;
		Leaderboards.Instance.IsGameCenterInitialized = true ;
	}
}
