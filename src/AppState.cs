//======================================================================================================================
/// <summary>
/// The app's UI state: the open views, the widget lock and the parental gate.
/// </summary>
public class AppState : GlobalSingletonBehaviour<AppState>
{
	//==================================================================================================================
	public static class EventTypes
	{
		/// <summary>
		/// Event name for push notifications; Program listens for it with the message, its data and
		/// whether the app was active.
		/// </summary>
		public const string pnsNotification = "pnsNotification";
		public const string showUIView = "showUIView";
		/// <summary>
		/// CloseUIView broadcasts this with its view mode, but only when a listener is registered.
		/// </summary>
		public const string closeUIView = "closeUIView";
	}
	//==================================================================================================================
	/// <summary>
	/// One bit for each open view.
	/// </summary>
	public MageAppUIViewMode UIViewMode;
	//==================================================================================================================
	public bool lockWidgets;
	//==================================================================================================================
	public ParentalGateService parentalGateSvc = new ParentalGateService();
	//==================================================================================================================
	public bool IsShowUIView
	{
		// True while any view bit is set: ParentalGateView | ExitView (18) gives true, None (0)
		// gives false.
		get { return UIViewMode != MageAppUIViewMode.None; }
	}
	//==================================================================================================================
}
