/*
 * Asks SkyNet to show more games, destroys closeGameObject when one is set, then runs the base
 * button action.
 */
using UnityEngine;

public class OpenMoreGame : PushButton
{
    public GameObject closeGameObject;
    public override void DoButtonAction() {
        UnityEngine.Debug.LogError("Open More Game!");
        SkyNet.ViewMoreGames();
        if (null != closeGameObject) {
            Destroy(closeGameObject);
        }
        base.DoButtonAction();
    }
}
