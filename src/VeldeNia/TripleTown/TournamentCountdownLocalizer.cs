namespace VeldeNia.TripleTown
{
	using System;
	using UnityEngine;
	
	class TournamentCountdownLocalizer : LocalizeText
	{
		protected override string GetLocalisedText()
		{
			string localisedText = base.GetLocalisedText();
			
			// if the string doesn't include formatting, assume it's standard text and return it without change
			if( !localisedText.Contains( "{" ) )
			{
				return localisedText;
			}
			
			// TotalHours is floored instead of using Hours, so hours do not wrap at a day.
			// Example: 1 day 2 h 5 m 9 s shows as 26:05:09.
			TimeSpan countDown = FuelSDKTripleTownIntegration.TimeToTournamentEnd;

			// build up the countdown string, padding minutes and seconds with a zero
			string countDownString =  Mathf.FloorToInt((float)countDown.TotalHours) + ":" + countDown.Minutes.ToString("00") + ":" + countDown.Seconds.ToString("00");
			
			// insert into the localised text message
			return String.Format( localisedText, countDownString );
		}
		
		
		void Update() 
		{
		    // Refreshed every frame so the seconds keep ticking.
		    Refresh();
		}
	}
}
