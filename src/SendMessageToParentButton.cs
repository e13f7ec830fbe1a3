/*
 * Runs the base press action, then sends the serialized message name to the parent.
 */
using UnityEngine;

public class SendMessageToParentButton : PushButton
{
    [SerializeField]
    private string m_messageName;

    public override void DoButtonAction()
    {
        base.DoButtonAction();
        transform.parent.SendMessage(m_messageName);
    }
}
