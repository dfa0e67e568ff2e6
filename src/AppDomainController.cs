/*
 * Tracks, for each configured app key, whether a linked companion app is installed on the device,
 * and opens that app or its store page on request. DoAwake copies the domain table from
 * AppSettings and fills the install cache. Start and each resume from pause schedule a delayed
 * RefreshAppLinks, which rechecks every key and broadcasts "mg_adChangeStateAppLink" when a flag
 * flips. CheckAppLink and GoAppLink use the same link priority (Freemium, then Full with Lite
 * fallback, then Lite), and both write the cache that AppIsInstalled reads.
 */
using System.Collections.Generic;
//======================================================================================================================
public class AppDomainController : GlobalSingletonBehaviour<AppDomainController>
{
	//==================================================================================================================
	// local vars
	private Dictionary<string, AppSettings.AppDomainSettings> _appDomains;
	/// <summary>
	/// Cached install flag per app key. DoAwake adds an entry for every key in _appDomains, so
	/// later indexer reads on those keys cannot throw. Keys outside the domain table never get an
	/// entry, so AppIsInstalled returns false for them.
	/// </summary>
	private Dictionary<string, bool> _appLinkLocal;
	//==================================================================================================================
	private bool _refreshStatus;
	//==================================================================================================================
	// public methods
	//==================================================================================================================
	public bool AppIsInstalled(string appKey, bool forceCheck = false)
	{
		if(forceCheck)
			CheckAppLink(appKey);

		if(_appLinkLocal.ContainsKey(appKey))
		{
			return _appLinkLocal[appKey];
		}

		return false;
	}
	//==================================================================================================================
	public void RefreshAppLinks()
	{
		// Iterates over a copy of the keys because CheckAppLink assigns into _appLinkLocal inside
		// the loop.
		foreach(var appKey in new List<string>(_appLinkLocal.Keys))
		{
			var isInstalled = _appLinkLocal[appKey];
			CheckAppLink(appKey);
			// Sends only on a real change, for example false before CheckAppLink and true after
			// it. Nothing is sent if the flag is unchanged or no listener is registered for the
			// event.
			if(isInstalled != _appLinkLocal[appKey] && Messenger.eventTable.ContainsKey("mg_adChangeStateAppLink"))
				Messenger.Broadcast<string, bool>("mg_adChangeStateAppLink", appKey, _appLinkLocal[appKey]);
		}
	}
	//==================================================================================================================
	public bool GoAppLink(string appKey)
	{
		// Returns true when the key has a Freemium, Full or Lite link and an open or store request
		// was made. Returns false for an empty key, an unknown key, or a domain with none of these
		// link types.
		if(string.IsNullOrEmpty(appKey))
			return false;

		if(!_appDomains.ContainsKey(appKey))
			return false;

		AppSettings.AppDomainSettings s_domain = _appDomains[appKey];
		Dictionary<MageAppType, AppSettings.AppLinkSettings> s_appLinks = s_domain.appLinks;

		// Freemium wins: if it is present, the Full and Lite links for the same key are ignored.
		if(s_appLinks.ContainsKey(MageAppType.Freemium))
		{
			var appId = s_appLinks[MageAppType.Freemium].appId;
			var appLocalUri = MgCommonUtils.GetAppLocalUri(appId);

			if(SysUtilsProxy.AppIsInstalled(appLocalUri))
			{
				_appLinkLocal[appKey] = true;
				SysUtilsProxy.OpenApp(appLocalUri, true);
			}
			else
			{
				_appLinkLocal[appKey] = false;
				MgCommonUtils.GetAppInStore(appId);
			}

			return true;
		}
		if(s_appLinks.ContainsKey(MageAppType.Full))
		{
			var appId = s_appLinks[MageAppType.Full].appId;
			var appLocalUri = MgCommonUtils.GetAppLocalUri(appId);

			if(SysUtilsProxy.AppIsInstalled(appLocalUri))
			{
				_appLinkLocal[appKey] = true;
				SysUtilsProxy.OpenApp(appLocalUri, true);
			}
			else if(s_appLinks.ContainsKey(MageAppType.Lite))
			{
				// Keeps the Full id because appId is reused for Lite below, and the store choice
				// still needs the Full id.
				string appIdFull = appId;
				appId = s_appLinks[MageAppType.Lite].appId;
				appLocalUri = MgCommonUtils.GetAppLocalUri(appId);
				if(SysUtilsProxy.AppIsInstalled(appLocalUri))
				{
					_appLinkLocal[appKey] = true;
					SysUtilsProxy.OpenApp(appLocalUri, true);
				}
				else
				{
					_appLinkLocal[appKey] = false;
					// When neither app is installed, the store page follows the running build. A
					// Full build opens the Full listing; any other build opens the Lite listing,
					// so a Lite build with both links lands on the Lite page.
					if(AppSettings.instance.appInfo.activeAppType == MageAppType.Full)
						MgCommonUtils.GetAppInStore(appIdFull);
					else
						MgCommonUtils.GetAppInStore(appId);
				}
			}
			else
			{
				_appLinkLocal[appKey] = false;
				MgCommonUtils.GetAppInStore(appId);
			}

			return true;
		}
		else if(s_appLinks.ContainsKey(MageAppType.Lite))
		{
			string appId = s_appLinks[MageAppType.Lite].appId;
			var appLocalUri = MgCommonUtils.GetAppLocalUri(appId);

			if(SysUtilsProxy.AppIsInstalled(appLocalUri))
			{
				_appLinkLocal[appKey] = true;
				SysUtilsProxy.OpenApp(appLocalUri, true);
			}
			else
			{
				_appLinkLocal[appKey] = false;
				MgCommonUtils.GetAppInStore(appId);
			}

			return true;
		}

		return false;
	}
	//==================================================================================================================
	// private methods
	private bool CheckAppLink(string appKey)
	{
		// Uses the same priority as GoAppLink but only refreshes the cached flag and opens
		// nothing. Returns true only when a Freemium or Full link was checked; a Lite-only domain
		// updates the cache yet returns false.
		if(string.IsNullOrEmpty(appKey))
			return false;

		if(!_appDomains.ContainsKey(appKey))
			return false;

		AppSettings.AppDomainSettings s_domain = _appDomains[appKey];
		Dictionary<MageAppType, AppSettings.AppLinkSettings> s_appLinks = s_domain.appLinks;

		string appId = string.Empty;
		if(s_appLinks.ContainsKey(MageAppType.Freemium))
		{
			appId = s_appLinks[MageAppType.Freemium].appId;
			var appLocalUri = MgCommonUtils.GetAppLocalUri(appId);
			_appLinkLocal[appKey] = SysUtilsProxy.AppIsInstalled(appLocalUri);
			return true;
		}
		if(s_appLinks.ContainsKey(MageAppType.Full))
		{
			appId = s_appLinks[MageAppType.Full].appId;
			var appLocalUri = MgCommonUtils.GetAppLocalUri(appId);
			if(SysUtilsProxy.AppIsInstalled(appLocalUri))
			{
				_appLinkLocal[appKey] = true;
			}
			else if(s_appLinks.ContainsKey(MageAppType.Lite))
			{
				appId = s_appLinks[MageAppType.Lite].appId;
				appLocalUri = MgCommonUtils.GetAppLocalUri(appId);
				_appLinkLocal[appKey] = SysUtilsProxy.AppIsInstalled(appLocalUri);
			}
			else
			{
				_appLinkLocal[appKey] = false;
			}

			return true;
		}
		else if(s_appLinks.ContainsKey(MageAppType.Lite))
		{
			appId = s_appLinks[MageAppType.Lite].appId;
			var appLocalUri = MgCommonUtils.GetAppLocalUri(appId);
			_appLinkLocal[appKey] = SysUtilsProxy.AppIsInstalled(appLocalUri);
		}

		return false;
	}
	//==================================================================================================================
	protected override void DoAwake()
	{
		base.DoAwake();
		_appDomains = AppSettings.instance.appDomain;
		_appLinkLocal = new Dictionary<string, bool>();
		_refreshStatus = AppSettings.instance.refreshAppLinksInResume;

		foreach(var key in _appDomains.Keys )
		{
			// Seeds false before checking, so every domain key gets an entry even when
			// CheckAppLink writes nothing (no Freemium, Full or Lite link).
			_appLinkLocal.Add(key, false);
			CheckAppLink(key);
		}
	}
	//==================================================================================================================
	private void Start()
	{
		// A delayed second pass after startup; flags that changed since DoAwake are broadcast to
		// any listeners registered by then.
		MgCoroutineHelper.WaitThenCallback(7, ()=>
		{
			RefreshAppLinks();
		});
	}
	//==================================================================================================================
	void OnApplicationPause(bool pauseStatus)
	{
		// Unity passes true on pause and false on resume. Only a resume with refresh enabled
		// schedules a recheck, which catches apps installed or removed while the game was paused.
		if(pauseStatus || !_refreshStatus)
			return;

		MgCoroutineHelper.WaitThenCallback(3, ()=>
		{
			RefreshAppLinks();
		});
	}
	//==================================================================================================================
}
