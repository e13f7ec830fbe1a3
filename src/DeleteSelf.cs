using UnityEngine;
using System;

public class DeleteSelf : MonoBehaviour
{
    void Update () {
        // Hides what the object holds once play has resumed after a revive attempt, and shows it
        // again whenever the game is over.
        if (!GameGrid.Instance.IsGameOver && !SkyNet.currentReliveState.Equals(SkyNet.ReliveState.None)) {
            foreach (Transform child in transform) child.gameObject.SetActiveRecursively(false);
        } else if (GameGrid.Instance.IsGameOver) {
            foreach (Transform child in transform) child.gameObject.SetActiveRecursively(true);
        }
    }
}
