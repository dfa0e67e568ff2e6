/*
 * A button that opens the companion app named by appKey, or its store page, through
 * AppDomainController. At start it shows localAppLink or storeAppLink to match the cached install
 * flag, and later it follows "mg_adChangeStateAppLink" broadcasts for its own key. On touch it
 * rechecks the install state before deciding whether a parental gate must be passed first.
 */
using UnityEngine;
using FullInspector;
//======================================================================================================================
public class OpenAppLinkButton : ButtonWidget
{
	/// <summary>
	/// Write-only. The setter swaps the two indicator objects and recomputes parentalGate, which
	/// ends up true only when the app is not installed and the running build is Full. For example,
	/// a Full build with the app missing turns the gate on, while a Lite build leaves it off either
	/// way.
	/// </summary>
	protected bool AppIsInstalled
	{
		set
		{
			_appIsInstalled = value;
			if(localAppLink != null)
				localAppLink.SetActive(_appIsInstalled);

			if(storeAppLink != null)
				storeAppLink.SetActive(!_appIsInstalled);

			widgetSettings.parentalGate = !_appIsInstalled;
			widgetSettings.parentalGate = widgetSettings.parentalGate && _appType == MageAppType.Full;
		}
	}
	//==================================================================================================================
	void OnRefreshAppLink(string a_appKey, bool isInstalled)
	{
		// Broadcasts carry every key, so only the one matching this button's appKey is applied.
		if(appKey == a_appKey)
			AppIsInstalled = isInstalled;
	}
	//==================================================================================================================
	protected override void DoAwake ()
	{
		// Cached here because the AppIsInstalled setter reads _appType, and the setter first runs
		// in DoStart.
		_appType = AppSettings.instance.appInfo.activeAppType;
		if(addListenerRefreshAppLink)
			Messenger.AddListener<string, bool>("mg_adChangeStateAppLink", OnRefreshAppLink);
	}
	//==================================================================================================================
	protected override void DoStart ()
	{
		// Uses the cached flag without a forced check; fresher state arrives through the broadcast
		// listener or on touch.
		AppIsInstalled = AppDomainController.instance.AppIsInstalled(appKey);
	}
	//==================================================================================================================
	protected override bool DoBreakTouch ()
	{
		// Touch is refused when widgets are locked and this button does not ignore the lock, or
		// when canExecute is false.
		return	(!ignoreLockWidget && AppState.instance.lockWidgets) ||
				!widgetSettings.canExecute;
	}
	//==================================================================================================================
	protected override void DoTouch ()
	{
		// Forces a check first, so the gate decision and the shown objects reflect the current
		// install state.
		AppIsInstalled = AppDomainController.instance.AppIsInstalled(appKey, true);

		if(widgetSettings.parentalGate)
		{
			AppState.instance.parentalGateSvc.CreateUIView( (MonoBehaviour p) =>
			{
				AppDomainController.instance.GoAppLink(appKey);
			});
		}
		else
		{
			AppDomainController.instance.GoAppLink(appKey);
		}
	}
	//==================================================================================================================
	protected override void DoDestroy ()
	{
		// Removes the listener only when it was added and the event still exists in the table.
		if(addListenerRefreshAppLink && Messenger.eventTable.ContainsKey("mg_adChangeStateAppLink"))
			Messenger.RemoveListener<string, bool>("mg_adChangeStateAppLink", OnRefreshAppLink);
	}
	//==================================================================================================================
	// change inspector
	[InspectorCategory("Action"), InspectorMargin(16)]
	public string appKey;
	//==================================================================================================================
	[InspectorCategory("Action"), InspectorTooltip("Сделать актиным GameObject, когда AppLink локальная(приложение установленно)")]
	public GameObject localAppLink;

	[InspectorCategory("Action"), InspectorTooltip("Сделать актиным GameObject, когда AppLink магазтна(приложение не установленно)")]
	public GameObject storeAppLink;
	//==================================================================================================================
	[InspectorCategory("Action"), InspectorTooltip("Если false то позволяет блокировать обработку Touch через AppState.Instance.lockWidgets"), InspectorMargin(16)]
	public bool ignoreLockWidget;
	//==================================================================================================================
	[InspectorCategory("Action")]
	public bool addListenerRefreshAppLink = true;
	//==================================================================================================================
	private MageAppType _appType;
	bool _appIsInstalled;
	//==================================================================================================================

}
