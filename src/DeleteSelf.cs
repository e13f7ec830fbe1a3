using UnityEngine;
using System;

public class DeleteSelf : MonoBehaviour
{
    void Update () {
        // Hides the object once play has resumed after a revive attempt, and shows it again
        // whenever the game is over.
        if (!GameGrid.Instance.IsGameOver && !SkyNet.currentReliveState.Equals(SkyNet.ReliveState.None)) {
            gameObject.SetActiveRecursively(false);
        } else if (GameGrid.Instance.IsGameOver) {
            gameObject.SetActiveRecursively(true);
        }
    }
}
