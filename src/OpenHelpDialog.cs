/*
 * Swaps one dialog for another. If closeObject has a SlideDialog, it is closed and handed
 * openObject. Otherwise closeObject is destroyed and openObject is instantiated at Vector3.back.
 * When closeObject is null, neither step runs.
 */
using UnityEngine;

public class OpenHelpDialog : PushButton
{
    public GameObject openObject;
    public GameObject closeObject;
    public override void DoButtonAction()
    {
        if (closeObject != null) {
            SlideDialog closeSlideDialog = closeObject.GetComponent(typeof(SlideDialog)) as SlideDialog;
            if (closeSlideDialog != null) {
                closeSlideDialog.CloseDialog(openObject);
            } else {
                DestroyObject(closeObject);
                if (openObject != null) {
                    Instantiate(openObject, Vector3.back, Quaternion.identity);
                }
            }
        }

        base.DoButtonAction();
    }
}
