//======================================================================================================================
/// <summary>
/// The close button of a view: tells the view's mode is closed and destroys the view.
/// </summary>
public class CloseUIView : ButtonWidget
{
	//==================================================================================================================
	public MageAppUIViewMode viewMode;
	//==================================================================================================================
	protected override void DoTouch()
	{
		if(Messenger.eventTable.ContainsKey(AppState.EventTypes.closeUIView))
			Messenger.Broadcast(AppState.EventTypes.closeUIView, viewMode);

		Destroy(transform.root.gameObject);
	}
	//==================================================================================================================
}
