/*
 * When pressed, shows the event description during play, or the plains-complete screen after a
 * game that was not BoomTown has ended, then runs the base button action.
 */
using UnityEngine;

public class OpenEventDescription : PushButton {

    public override void DoButtonAction()
    {        
        if (GameGrid.Instance.IsGameOver)
        {
            if (GameGrid.Instance.GamePlayStyle != GameGrid.PlayStyle.BoomTown)
            {
                FuelSDKTripleTownIntegration.ShowIgniteEventPlainsCompleteUI();
            }            
        }
        else
        {
            FuelSDKTripleTownIntegration.ShowIgniteEventDescriptionUI();
        }
        base.DoButtonAction();
    }
}
