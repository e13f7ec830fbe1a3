/// <summary>A button that is on or off: each press turns it over before its action runs.</summary>
public class StateButton : PushButton
{
	public bool state;

	public override void DoButtonAction()
	{
		state = !state;
		base.DoButtonAction();
	}
}
