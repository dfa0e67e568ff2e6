/*
 * A project settings asset, loaded lazily as a singleton from Resources, holding a brand plus one
 * PrjPlatformSettings block per RuntimePlatform. Reading activePlatformSettings picks the block
 * for the platform MgUnityHelper reports and creates it on demand as a shallow copy of the default
 * block, so each platform starts from the defaults and is edited independently afterwards.
 * GetAssetNameToActivePlatform joins the running platform's name and that block's store into a
 * per-platform asset name. Each platform flag lives in a serialized private field and is read and
 * edited through a matching property.
 */
using System;
using UnityEngine;
using FullInspector;
using System.Collections.Generic;
//======================================================================================================================
public class PrjSettings : ScriptableObject
{
	//==================================================================================================================
	// constants
	const string assetName = "PrjSettings";
	/// <summary>
	/// Together with assetName and the ".asset" extension passed below, this locates the asset for
	/// MgUnityHelper.CreateFromResources.
	/// </summary>
	const string subPath = "Settings/";
	//==================================================================================================================
	// public vars
	[HeaderAttribute("Параметры настройки проетка"), InspectorOrder(2)]
	public PrjSettingsContainer settings;
	//==================================================================================================================
	// static
	static private PrjSettings _instance;
	/// <summary>
	/// Lazy accessor; the first non-null load is kept for all later calls.
	/// </summary>
	static public PrjSettings instance
	{
		get
		{
			try
			{
				// A null result without an exception leaves _instance null, so that null is
				// returned and the load is attempted again on the next access.
				if(_instance == null)
				{
					_instance = MgUnityHelper.CreateFromResources<PrjSettings>(subPath, assetName, ".asset");
				}
			}
			catch
			{
				// Any exception while loading falls back to a new in-memory instance instead of
				// the stored asset.
				_instance = CreateInstance<PrjSettings>();
			}

			return _instance;
		}
	}
	//==================================================================================================================
	// static methods
	static public string GetAssetNameToActivePlatform(string assetName)
	{
		// The parameter hides the class constant of the same name, so the argument is what gets
		// prefixed. Reading activePlatformSettings here may add an entry for the current platform.
		var s = instance.settings;
		// The char separators concatenate as text and the enum appends its member name. For
		// example, "Config" on Android with appStore Default gives "Config_Android_Default".
		return assetName + '_' + s.activeRuntimePlatformStr + '_' + s.activePlatformSettings.appStore; 
	}
	//==================================================================================================================
	[Serializable]
	public class PrjSettingsContainer : BaseObject
	{
		//==================================================================================================================
		// vars
		[InspectorOrder(1), InspectorHidePrimary, SerializeField]
		private MageAppBrand _brand = MageAppBrand.MAGE;

		/// <summary>
		/// Keyed by RuntimePlatform and filled lazily by activePlatformSettings, so it holds only
		/// platforms that have been read or set.
		/// </summary>
		[InspectorOrder(2), InspectorHidePrimary, SerializeField]
		Dictionary<RuntimePlatform, PrjPlatformSettings> _platformSettings;
		//==================================================================================================================

		[InspectorOrder(2.2), InspectorHidePrimary, InspectorMargin(16), SerializeField]
		PrjPlatformSettings _defaultSettings = new PrjPlatformSettings{};

		//==================================================================================================================
		[ShowInInspector, InspectorOrder(1.1)]
		public MageAppBrand brand{get{return _brand;} set{_brand = value;}}
		//==================================================================================================================
		[ShowInInspector, InspectorOrder(1.2), NotSerialized]
		public RuntimePlatform activeRuntimePlatform{get{return MgUnityHelper.GetRuntimePlatform();}}
		//==================================================================================================================
		// services
		[NotSerialized]
		public string activeRuntimePlatformStr{get{return Enum.GetName(typeof(RuntimePlatform), activeRuntimePlatform);}}
		//==================================================================================================================
		[InspectorDivider, InspectorHeader("Platform dependency settings"), InspectorMargin(16)]
		[ShowInInspector, InspectorOrder(2.1)]
		public PrjPlatformSettings activePlatformSettings
		{
			// Reading has a side effect: a missing dictionary or platform entry is created from
			// _defaultSettings before the lookup.
			get
			{
				// Evaluated once, so the creation checks and the final lookup all use the same
				// platform value.
				var indx = activeRuntimePlatform;
				if(_platformSettings == null)
					_platformSettings = new Dictionary<RuntimePlatform, PrjPlatformSettings>{{indx, _defaultSettings.ShallowCopy()}};

				// For example, with only Android stored and the app running as IPhonePlayer, this
				// adds an IPhonePlayer copy of the defaults and returns it.
				if(!_platformSettings.ContainsKey(indx))
					_platformSettings.Add(indx, _defaultSettings.ShallowCopy());

				// Returns the stored instance itself, so changes made through it persist in
				// _platformSettings.
				return 	_platformSettings[indx];
			}

			private set
			{
				// A null dictionary is first seeded with a default copy for this platform, and the
				// value is then passed to SafeSet under the same platform key.
				var indx = activeRuntimePlatform;
				if(_platformSettings == null)
					_platformSettings = new Dictionary<RuntimePlatform, PrjPlatformSettings>{{indx, _defaultSettings.ShallowCopy()}};

				_platformSettings.SafeSet(indx, value);
			}
		}
		//==================================================================================================================
	}
	//==================================================================================================================
	[Serializable]
	public class PrjPlatformSettings : BaseObject
	{
		//==================================================================================================================
		// vars
		[InspectorOrder(1), InspectorHidePrimary, SerializeField]
		private MageAppStore _appStore = MageAppStore.Default;

		//==================================================================================================================
		// Unity packages
		[InspectorOrder(2), InspectorHidePrimary, SerializeField]
		private bool _usingUnityAnalytics;

		//==================================================================================================================
		// Mage packages
		//==================================================================================================================
		[InspectorMargin(4), InspectorHeader("Unity packages"), InspectorOrder(2.1), ShowInInspector]
		[InspectorTooltip("MAGE_ANALYTICS - Включение/Отключение Unity Analytics")]
		public bool usingUnityAnalytics{get{return _usingUnityAnalytics;} set{_usingUnityAnalytics = value;}}
		//==================================================================================================================
		[InspectorOrder(3), InspectorHidePrimary, SerializeField]
		private bool _usingInputMT = true;
		//==================================================================================================================
		[InspectorOrder(3.1), ShowInInspector]
		[InspectorTooltip("MAGE_MT - InputMT для поддержки мультитач в проектах без мультитач")]
		[InspectorHeader("Mage packages"), InspectorMargin(8)]
		public bool usingInputMT{get{return _usingInputMT;} set{_usingInputMT = value;}}
		//==================================================================================================================
		// 3rd party packages
		//==================================================================================================================
		[InspectorOrder(4), InspectorHidePrimary, SerializeField]
		private bool _usingIAP;

		/// <summary>
		/// PlayMaker, Uni2d and push flags default to true, as does InputMT above. IAP, gallery
		/// screenshot, OBB, analytics and all debug flags default to false.
		/// </summary>
		[InspectorOrder(5), InspectorHidePrimary, SerializeField]
		private bool _usingPlayMaker = true;

		[InspectorOrder(6), InspectorHidePrimary, SerializeField]
		private bool _usingUni2d = true;

		[InspectorOrder(7), InspectorHidePrimary, SerializeField]
		private bool _usingPush = true;

		[InspectorOrder(7.5), InspectorHidePrimary, SerializeField]
		private bool _usingGalleryScreenshot;

		/// <summary>
		/// A backing field only; the inspector shows and edits it through the usingOBB property
		/// below.
		/// </summary>
		[InspectorOrder(8), InspectorHidePrimary, SerializeField]
		private bool _usingOBB;

		//===================================================================
		[InspectorMargin(8), InspectorHeader("3rd party packages"), InspectorOrder(4.1), InspectorName("using IAP"), ShowInInspector]
		public bool usingIAP{get{return _usingIAP;} set{_usingIAP = value;}}
		//==================================================================================================================
		[InspectorOrder(5.1), ShowInInspector]
		public bool usingPlayMaker{get{return _usingPlayMaker;} set{_usingPlayMaker = value;}}
		//==================================================================================================================
		[InspectorOrder(6.1), ShowInInspector]
		public bool usingUni2d{get{return _usingUni2d;} set{_usingUni2d = value;}}
		//==================================================================================================================
		[InspectorOrder(7.1), ShowInInspector]
		public bool usingPush{get{return _usingPush;} set{_usingPush = value;}}
		//==================================================================================================================
		[InspectorOrder(7.51), ShowInInspector]
		public bool usingGalleryScreenshot{get{return _usingGalleryScreenshot;} set{_usingGalleryScreenshot = value;}}
		//==================================================================================================================
		[InspectorOrder(8.1), ShowInInspector, InspectorName("using OBB")]
		public bool usingOBB{get{return _usingOBB;} set{_usingOBB = value;}}
		//==================================================================================================================
		// debug options
		[InspectorOrder(20), InspectorHidePrimary, SerializeField]
		private bool _fileLog;
		//===================================================================
		[InspectorOrder(21), InspectorHidePrimary, SerializeField]
		private bool _mageDebug;

		[InspectorOrder(22), InspectorHidePrimary, SerializeField]
		private bool _IAPDebug;

		[InspectorOrder(22), InspectorHidePrimary, SerializeField]
		private bool _DLCDebug;

		/// <summary>
		/// Like the other debug fields, this is read and written only through its property further
		/// down.
		/// </summary>
		[InspectorOrder(23), InspectorHidePrimary, SerializeField]
		private bool _pushDebug;

		//===================================================================
		[InspectorHeader("Debug settings"), InspectorOrder(20.1), ShowInInspector]
		[InspectorTooltip("MAGE_FILE_LOG - запись сообщений unity console в файл Application.persistentDataPath/AppLogs.txt")]
		[InspectorMargin(8)]
		public bool fileLog{get{return _fileLog;} set{_fileLog = value;}}
		//===================================================================
		[InspectorOrder(21.1), ShowInInspector]
		[InspectorTooltip("MAGE_DEBUG - расширенный вывод сообщений в консоль")]
		public bool mageDebug{get{return _mageDebug;} set{_mageDebug = value;}}
		//===================================================================
		[InspectorOrder(22.1), ShowInInspector, InspectorName("IAP Debug")]
		[InspectorTooltip("MAGE_IAP_DEBUG - тестовый режим для проверки IAP")]
		public bool IAPDebug{get{return _IAPDebug;} set{_IAPDebug = value;}}
		//===================================================================
		[InspectorOrder(22.1), ShowInInspector, InspectorName("DLC Debug")]
		[InspectorTooltip("MAGE_DLC_DEBUG - тестовый режим для проверки DLC")]
		public bool DLCDebug{get{return _DLCDebug;} set{_DLCDebug = value;}}
		//===================================================================
		[InspectorOrder(23.1), ShowInInspector]
		[InspectorTooltip("MAGE_PUSH_DEBUG - тестовый режим для проверки push notification")]
		public bool pushDebug{get{return _pushDebug;} set{_pushDebug = value;}}
		//==================================================================================================================
		//==================================================================================================================
		// methods
		public PrjPlatformSettings ShallowCopy()
		{
			// MemberwiseClone copies every field. All fields here are enums or bools, so the copy
			// shares no state with its source, and editing one platform's block leaves
			// _defaultSettings and the other platforms unchanged.
			return (PrjPlatformSettings)MemberwiseClone();
		}
		//==================================================================================================================
		// определяет параметры для платформы
		//==================================================================================================================
		[InspectorOrder(1.1), ShowInInspector]
		public MageAppStore appStore{get{return _appStore;} set{_appStore = value;}}
		//==================================================================================================================
	}
}
