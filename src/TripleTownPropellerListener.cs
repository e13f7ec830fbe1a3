/*
 * Turns the SDK's three outcomes (plain exit, exit with a match, and failure) into optional
 * delegates; an unset delegate is skipped, and a failure is logged either way.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TripleTownPropellerListener : PropellerSDKListener
{
	public System.Action OnSDKExit;
	public MatchInfoCallback OnSDKExitWithMatch;
	public System.Action<string> OnSDKFailed;

	public override void SdkCompletedWithExit()
	{
		if(OnSDKExit != null)
		{
			OnSDKExit.Invoke();
		}
	}

	public override void SdkCompletedWithMatch(Dictionary<string, string> matchInfo)
	{
		if(OnSDKExitWithMatch != null)
		{
			OnSDKExitWithMatch.Invoke(matchInfo);
		}
	}

	public override void SdkFailed(string reason)
	{
		Debug.Log("Propeller failed with " + reason);
		if(OnSDKFailed != null)
		{
			OnSDKFailed.Invoke(reason);
		}
	}

	public delegate void MatchInfoCallback(Dictionary<string, string> matchInfo);
}
