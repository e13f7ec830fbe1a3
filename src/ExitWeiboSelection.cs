/*
 * Closes a dialog when pressed: it slides the dialog out if it carries a SlideDialog and otherwise
 * destroys it. Only during a game over in BoomTown play style does it then spawn the openDialog
 * prefab at Vector3.back.
 */
using UnityEngine;

public class ExitWeiboSelection : PushButton
{
    public GameObject closeDialog;
    public GameObject openDialog;
    public override void DoButtonAction() {
        SlideDialog closeSlideDialog = closeDialog.GetComponent(typeof(SlideDialog)) as SlideDialog;
        if (closeSlideDialog != null) {
            closeSlideDialog.CloseDialog();
        } else {
            DestroyObject(closeDialog);
        }
        if (openDialog && GameGrid.Instance.IsGameOver && GameGrid.Instance.GamePlayStyle == GameGrid.PlayStyle.BoomTown) {
            Instantiate(openDialog, Vector3.back, Quaternion.identity);
        }
        GameAudio.PlaySoundFX(AudioMgr.ID.TT_UI_BASIC_CLICK_01);
        base.DoButtonAction();
    }
}
