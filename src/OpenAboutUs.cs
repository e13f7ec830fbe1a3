/*
 * Plays a click, destroys closeObject when one is set, then asks SkyNet to show the about screen
 * before the base action.
 */
using UnityEngine;

public class OpenAboutUs : StateButton
{
    public GameObject closeObject;
    public override void DoButtonAction()
    {
        GameAudio.PlaySoundFX(AudioMgr.ID.TT_UI_BASIC_CLICK_01);
        if (closeObject != null) {
            DestroyObject(closeObject);
        }
        SkyNet.ShowAboutUs();
        base.DoButtonAction();
    }

}
