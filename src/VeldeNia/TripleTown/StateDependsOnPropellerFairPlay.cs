/*
 * When this object wakes, switches serialized components on or off according to whether fair play
 * is enforced. Components in the first list follow the flag and those in the second take its
 * opposite.
 */
using UnityEngine;
using System;

namespace VeldeNia.TripleTown
{
	/// <summary>
	/// Hide monetization things when we don't want to show monetization things
	/// </summary>
	public class StateDependsOnPropellerFairPlay : MonoBehaviour
	{
		[SerializeField]
		private Component[] m_enabledDuringFairPlay = null;
		
		[SerializeField]
		private Component[] m_disabledDuringFairPlay = null;

		private void Awake()
		{
			OnFairPlayChanged(FuelSDKTripleTownIntegration.IsFairPlayEnforced);
		}

		private void OnFairPlayChanged(bool isFairPlayEnforced)
		{
			Action<Component, bool> setComponentEnabled = (comp, isEnabled) =>
			{
				// Collider does not derive from Behaviour, so it needs its own branch. Components
				// of any other type are left unchanged.
				if ( comp is Collider)
				{
					(comp as Collider).enabled = isEnabled;
				}
				else if ( comp is Behaviour )
				{
					(comp as Behaviour).enabled = isEnabled;
				}
				else
				{
				}
			};
			
			foreach ( Component enabledDuringFairPlay in m_enabledDuringFairPlay )
			{
				setComponentEnabled(enabledDuringFairPlay, isFairPlayEnforced);
			}
			
			foreach ( Component disabledDuringFairPlay in m_disabledDuringFairPlay )
			{
				setComponentEnabled(disabledDuringFairPlay, !isFairPlayEnforced);
			}
		}
	}
}
