/*
 * Switches two lists of components in opposite directions according to whether a tournament is
 * available. Awake applies the current availability once. The handler takes a boxed bool and
 * unboxes it.
 */
using UnityEngine;

namespace VeldeNia.TripleTown
{
	public class StateDependsOnTournament : MonoBehaviour
	{
		[SerializeField] Component[] m_enabledDuringTournaments;
		[SerializeField] Component[] m_disabledDuringTournaments;

		void Awake()
		{
			OnTournamentAvailabilityChanged( FuelSDKTripleTownIntegration.IsTournamentAvailable );
		}

		void OnTournamentAvailabilityChanged( object isTournamentAvailableObj )
		{
			// Unboxing throws if the argument is null or not a bool.
			bool isTournamentAvailable = (bool)isTournamentAvailableObj;

			System.Action<Component,bool> toggle = delegate( Component comp, bool isEnabled)
			{
				// Collider is checked separately because it is not a Behaviour. Components of any
				// other type are left unchanged.
				if ( comp is Collider ) (comp as Collider).enabled = isEnabled;
				else if ( comp is Behaviour) (comp as Behaviour).enabled = isEnabled;
			};

			foreach( var comp in m_enabledDuringTournaments) toggle(comp, isTournamentAvailable);
			foreach( var comp in m_disabledDuringTournaments) toggle(comp, !isTournamentAvailable);
		}
	}
}
