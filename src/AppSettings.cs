/*
 * Holds the application's configuration as one Unity ScriptableObject asset. Callers reach it
 * through a lazily loaded static instance, and it is edited in Full Inspector, whose attributes
 * order, group and conditionally show the members. Settings are split into nested serializable
 * groups: push notifications, app links, downloadable content, cross-promotion, in-app purchases,
 * scenes, UI and effects, plus AppInformation for product identity. Many values are stored per
 * MageAppType in dictionaries, and appInfo.activeAppType picks the entry that scalar properties
 * read and write, so changing it switches all of them at once. Dictionary properties rebuild
 * defaults when their backing field is null, so reads do not return null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Mage;
using Mage.Effects;
using FullInspector;
using UnityEngine;

public class AppSettings : BaseScriptableObject<FullSerializerSerializer>
{
    #region Project

#pragma warning disable 0414

    /// <summary>
    /// Path to active App Config in source project
    /// </summary>
    private const string appConfigFolderPath = "Assets/AppConfig/";

    /// <summary>
    /// Base asset name for active platform
    /// </summary>
    private const string assetName = "AppSettings";

    /// <summary>
    /// Resource folder in active project
    /// </summary>
    private const string subPath = "Settings/";

    /// <summary>
    /// Version number regex pattern.
    /// </summary>
    private const string bundleVersionPattern = @"^([\d\.]+)$";

#pragma warning restore 0414

    #endregion

    #region Private Data

    /// <summary>
    /// Backing store shared by PNS and PNSList, keyed by app type. It can be null after loading
    /// until one of those properties is read and fills it with defaults.
    /// </summary>
    [InspectorHidePrimary]
    [InspectorKeyWidth(0.100f)]
    [SerializeField]
    private Dictionary<MageAppType, PNSSettings> _PNSList;

    /// <summary>
    /// Backing store for appDomain, keyed by an arbitrary domain string. It starts empty rather
    /// than pre-filled, unlike the per-app-type dictionaries.
    /// </summary>
    [InspectorHidePrimary]
    [InspectorKeyWidth(0.100f)]
    [SerializeField]
    private Dictionary<string, AppDomainSettings> _appDomains;

    [InspectorOrder(10.0)]
    [ShowInInspector]
    [InspectorHeader("Параметры загружаемого контента (DLC)")]
    [InspectorCategory("DLC")]
    [InspectorMargin(20)]
    public DLCSettings DLC;

    #endregion

    #region Public data

    [InspectorOrder(10.1)]
    [ShowInInspector]
    [InspectorHeader("Параметры конфигурации cross-promotion (CP)")]
    [InspectorCategory("DLC")]
    [InspectorMargin(20)]
    public CPSettings CP;

    [InspectorOrder(25.0)]
    [ShowInInspector]
    [InspectorHeader("Параметры конфигурации InApp")]
    [InspectorCategory("IAP")]
    [InspectorMargin(20)]
    public IAPSettings IAP;


    [InspectorOrder(50.0)]
    [ShowInInspector]
    [InspectorHeader("Конфигурация сцен")]
    [InspectorTooltip("Параметры конфигурации сцен")]
    [InspectorCategory("Scene")]
    [InspectorDivider]
    [InspectorMargin(20)]
    public SceneSettings Scene;

    [InspectorOrder(30.0)]
    [ShowInInspector]
    [InspectorHeader("Параметры UI: язык, Resources, UIView")]
    [InspectorCategory("UI")]
    [InspectorMargin(20)]
    public UISettings UI;

    [InspectorOrder(30.1)]
    [ShowInInspector]
    [InspectorHeader("Параметры Effects: fading")]
    [InspectorCategory("UI")]
    [InspectorMargin(20)]
    public EffectSettings Effect;

    #endregion

    #region Singleton

    /// <summary>
    /// Static cache filled by the instance getter, so every caller shares one object for as long as
    /// the static field lives.
    /// </summary>
    private static AppSettings _instance;

    #endregion

    #region Property

    [ShowInInspector]
    [InspectorCategory("Main")]
    [InspectorHeader("Параметры Application")]
    [InspectorOrder(1.0)]
    [InspectorMargin(16)]
    public AppInformation appInfo;

    /// <summary>
    /// Returns the push settings for the current appInfo.activeAppType, re-reading the type on
    /// every call. appInfo must be non-null before this is read, because it is dereferenced without
    /// a check.
    /// </summary>
    public PNSSettings PNS
    {
        get
        {
            // Builds the same three-entry default as PNSList, so whichever property is read first
            // leaves the same dictionary for the other.
            if (_PNSList == null)
            {
                _PNSList = new Dictionary<MageAppType, PNSSettings>
                {
                    {MageAppType.Freemium, new PNSSettings()},
                    {MageAppType.Full, new PNSSettings()},
                    {MageAppType.Lite, new PNSSettings()}
                }; // default
            }

            var mageAppType = appInfo.activeAppType;
            // Adding the active key first means the indexer below cannot throw
            // KeyNotFoundException. This holds even for a dictionary assigned through PNSList that
            // lacks this app type; as a side effect, a read can grow the stored dictionary.
            if (!_PNSList.ContainsKey(mageAppType))
                _PNSList.Add(mageAppType, new PNSSettings());

            return _PNSList[mageAppType];
        }
    }

    /// <summary>
    /// Exposes the whole per-app-type push table. It uses the same backing field as PNS, so edits
    /// here are what PNS returns for the active type.
    /// </summary>
    [ShowInInspector]
    [InspectorOrder(20.0)]
    [InspectorMargin(20)]
    [InspectorHeader("Push Notification Service (PNS)")]
    [InspectorCategory("ACS")]
    [InspectorKeyWidth(0.100f)]
    public Dictionary<MageAppType, PNSSettings> PNSList
    {
        get
        {
            if (_PNSList == null)
            {
                _PNSList = new Dictionary<MageAppType, PNSSettings>
                {
                    {MageAppType.Freemium, new PNSSettings()},
                    {MageAppType.Full, new PNSSettings()},
                    {MageAppType.Lite, new PNSSettings()}
                }; // default
            }

            return _PNSList;
        }
        set
        {
            // A null assignment never clears the table: it keeps the existing dictionary, or
            // creates the three-entry default if there was none.
            if (value == null)
            {
                if (_PNSList == null)
                {
                    _PNSList = new Dictionary<MageAppType, PNSSettings>
                    {
                        {MageAppType.Freemium, new PNSSettings()},
                        {MageAppType.Full, new PNSSettings()},
                        {MageAppType.Lite, new PNSSettings()}
                    }; // default
                }
            }
            else
            {
                _PNSList = value;
            }
        }
    }

    /// <summary>
    /// Domain-to-app-link table. Reads create an empty dictionary on demand, and null assignments
    /// are ignored the same way as in PNSList.
    /// </summary>
    [InspectorOrder(20.1)]
    [ShowInInspector]
    [InspectorCategory("ACS")]
    [InspectorMargin(20)]
    [InspectorHeader("AppLinks для AppDomain активной платформы исполнения")]
    [InspectorKeyWidth(0.100f)]
    public Dictionary<string, AppDomainSettings> appDomain
    {
        get
        {
            if (_appDomains == null)
            {
                _appDomains = new Dictionary<string, AppDomainSettings>(); // default
            }

            return _appDomains;
        }
        set
        {
            if (value == null)
            {
                if (_appDomains == null)
                {
                    _appDomains = new Dictionary<string, AppDomainSettings>(); // default
                }
            }
            else
            {
                _appDomains = value;
            }
        }
    }

    /// <summary>
    /// При выходе из фона обновлять статус AppLinks
    /// </summary>
    [InspectorOrder(20.2)]
    [ShowInInspector]
    [InspectorCategory("ACS")]
    [InspectorTooltip("При выходе из фона обновлять статус AppLinks")]
    public bool refreshAppLinksInResume = true;

    /// <summary>
    /// Name produced by PrjSettings for the active platform from an empty base name. It is the
    /// platform-specific part without the "AppSettings" base.
    /// </summary>
    private static string assetNamePrefix
    {
        get { return PrjSettings.GetAssetNameToActivePlatform(string.Empty); }
    }

    /// <summary>
    /// Resource name of the asset for the active platform, built by PrjSettings from the base name
    /// "AppSettings". The instance getter uses it to load the asset.
    /// </summary>
    public static string assetFullName
    {
        get { return PrjSettings.GetAssetNameToActivePlatform(assetName); }
    }

    /// <summary>
    /// Assets AppSettings - Obsolete! Use AppSettings.instance
    /// </summary>
    [Obsolete("use AppSettings.instance")]
    public static AppSettings Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// Loads the asset on first access and caches it in _instance. Later reads return the cached
    /// object without touching Resources again.
    /// </summary>
    public static AppSettings instance
    {
        get
        {
            try
            {
                // The check runs on every read. If the loader returns null without throwing, null
                // is returned and the next read tries to load again.
                if (_instance == null)
                {
                    // Loads from the "Settings/" resource folder with the platform-specific asset
                    // name and the ".asset" extension.
                    _instance = MgUnityHelper.CreateFromResources<AppSettings>(subPath, assetFullName, ".asset");
                }
            }
            catch
            {
                // Any exception from loading is swallowed and replaced by a fresh, unsaved
                // instance. Its values are the field initialisers, not the project's asset.
                _instance = CreateInstance<AppSettings>(); // default
            }
            return _instance;
        }
    }

    /// <summary>
    /// Cached reference to the active platform's project settings, taken on the first read of
    /// usingInputMT.
    /// </summary>
    private PrjSettings.PrjPlatformSettings _prjActivePlatformSettings;

    [InspectorOrder(48.0)]
    [ShowInInspector]
    [InspectorHeader("Multi Touch")]
    [InspectorCategory("Main")]
    [InspectorMargin(12)]
    [InspectorDivider]
    [InspectorTooltip("для поддержки проектов без мультитач")]
    public bool usingInputMT
    {
        get
        {
            // Fetched only once per object. If the active platform settings object is replaced
            // afterwards, this property keeps reading the earlier one.
            if (_prjActivePlatformSettings == null)
                _prjActivePlatformSettings = PrjSettings.instance.settings.activePlatformSettings;

            return _prjActivePlatformSettings.usingInputMT;
        }
    }

    [InspectorOrder(49.0)]
    [ShowInInspector]
    [InspectorHeader("Active Runtime Platform")]
    [InspectorCategory("Main")]
    [InspectorCategory("ACS")]
    [InspectorCategory("DLC")]
    [InspectorMargin(12)]
    [InspectorDivider]
    public RuntimePlatform activePlatform
    {
        // Unlike usingInputMT, this goes to PrjSettings on every read, so it always reflects the
        // current active platform.
        get { return PrjSettings.instance.settings.activeRuntimePlatform; }
    }

    #endregion

    #region Public Declarations

    /// <summary>
    /// Push settings for one app type. The InspectorShowIf attributes hide appId and
    /// googleProjectNumber in the inspector until enabled is ticked.
    /// </summary>
    [Serializable]
    public class PNSSettings : BaseObject
    {
        public bool enabled;
        [InspectorShowIf("enabled")] public string appId;
        [InspectorShowIf("enabled")] public string googleProjectNumber;
    }

    [Serializable]
    public class AppLinkSettings : BaseObject
    {
        public string appId;
    }

    /// <summary>
    /// App links for one domain, with one AppLinkSettings entry per app type.
    /// </summary>
    [Serializable]
    public class AppDomainSettings : BaseObject
    {
        [InspectorHidePrimary]
        [InspectorKeyWidth(0.100f)]
        [SerializeField]
        private Dictionary<MageAppType, AppLinkSettings> _appLinks;

        [ShowInInspector]
        [InspectorMargin(20)]
        [InspectorHeader("Список AppLinks для AppDomain")]
        [InspectorKeyWidth(0.100f)]
        public Dictionary<MageAppType, AppLinkSettings> appLinks
        {
            // Reading creates entries for Freemium, Full and Lite when the table is null. An
            // assigned dictionary that lacks some types is returned as is.
            get
            {
                if (_appLinks == null)
                {
                    _appLinks = new Dictionary<MageAppType, AppLinkSettings>
                    {
                        {MageAppType.Freemium, new AppLinkSettings()},
                        {MageAppType.Full, new AppLinkSettings()},
                        {MageAppType.Lite, new AppLinkSettings()}
                    }; // default
                }

                return _appLinks;
            }
            set
            {
                // Null assignments keep the current table, or create the default one if none
                // exists, so this property never ends up null.
                if (value == null)
                {
                    if (_appLinks == null)
                    {
                        _appLinks = new Dictionary<MageAppType, AppLinkSettings>
                        {
                            {MageAppType.Freemium, new AppLinkSettings()},
                            {MageAppType.Full, new AppLinkSettings()},
                            {MageAppType.Lite, new AppLinkSettings()}
                        }; // default
                    }
                }
                else
                {
                    _appLinks = value;
                }
            }
        }
    }

    /// <summary>
    /// Dynamic Load Content
    /// </summary>
    [Serializable]
    public class DLCSettings : BaseObject
    {
        private const string defaultSuffixContentUri = "http://content.samplestudio.example/app"; // default DLC cdn uri!

        [ShowInInspector]
        [InspectorOrder(2.0)]
        public string suffixContentUri
        {
            // Always returns the compiled-in constant; nothing serialized can override it.
            get { return defaultSuffixContentUri; }
        }
    }

    /// <summary>
    /// Cross Promotion Settings
    /// </summary>
    [Serializable]
    public class CPSettings : BaseObject
    {
        [InspectorOrder(1.0)]
        [InspectorComment(CommentType.Warning, "TestMode: тестовый режим.")]
        public bool testMode;

        [InspectorOrder(2.0)]
        [InspectorComment(CommentType.None, "!D TestMode: Сброс сохраненных настроек.")]
        [InspectorTooltip("Применяется при testMode == true. Если true то сбрасывает сохраненные настройки!")]
        [InspectorShowIf("testMode")]
        public bool resetActiveUpdate = true;

        [InspectorOrder(4.0)]
        [InspectorComment(CommentType.None, "Индекс сцены с которой отключается фоновая загрузка контента.")]
        [InspectorTooltip("Индекс сцены с которой отключается фоновая загрузка контента. Если -1, то работает всегда.")]
        public int denyRunUpdateFromLevel = -1; /// level индекс сцены с которой отключается фоновая загрузка контента, -1 - всегда загружать. 

        /// <summary>
        /// Используемый UIView режим для кросс промоушена
        /// </summary>
        [InspectorOrder(5.0)]
        public MageAppUIViewMode UIViewMode = MageAppUIViewMode.CrossPromotionView;

        /// <summary>
        /// Устанавливает использования ориентации UIView 
        /// </summary>
        [InspectorOrder(5.2)]
        [InspectorComment(CommentType.Warning, "alwaysLandscape: в проекте только префаб для landscape UIView")]
        public bool alwaysLandscape = false;

        /// <summary>
        /// Префабы CP UIView на языках
        /// </summary>
        [InspectorOrder(5.50)]
        [InspectorHidePrimary]
        [SerializeField]
        private Dictionary<MageAppUILang, string> _uriPrefabs;

        /// <summary>
        /// Cross-promotion prefab path per UI language. The path is handed to whatever loads the
        /// UIView.
        /// </summary>
        [InspectorOrder(5.51)]
        [ShowInInspector]
        public Dictionary<MageAppUILang, string> UriPrefabs
        {
            get
            {
                // A null or empty table is replaced with defaults for en, ru and cn, all pointing
                // at the same prefab. A table with at least one entry is kept even if languages
                // are missing.
                if (_uriPrefabs == null || _uriPrefabs.Count < 1)
                {
                    _uriPrefabs = new Dictionary<MageAppUILang, string>
                    {
                        {MageAppUILang.en, "UI/CPUIViewControl"},
                        {MageAppUILang.ru, "UI/CPUIViewControl"},
                        {MageAppUILang.cn, "UI/CPUIViewControl"}
                    };
                }

                return _uriPrefabs;
            }
            // Unlike the getter, this accepts null or an empty table as is; the next read then
            // replaces it with the defaults.
            set { _uriPrefabs = value; }
        }

        /// <summary>
        /// The 0.25 s minimum in the inspector note is only advice: nothing in this class clamps
        /// the value.
        /// </summary>
        [InspectorOrder(6.0)]
        [InspectorComment(CommentType.None, "Пауза перед завершением задачи загрузки изображений. (>=0.25 sec)")]
        public float waitBeforeCompleteImagesLoading = 0.25f;

        /// <summary>
        /// Order 0.10 places this switch above testMode in the inspector.
        /// </summary>
        [InspectorOrder(0.10)]
        [InspectorComment(CommentType.Warning, "Отключить кросс промоушен")]
        public bool disable = false;
    }

    /// <summary>
    /// In Application Purchase Settings
    /// </summary>
    [Serializable]
    public class IAPSettings : BaseObject
    {
        /// <summary>
        /// Chooses which inspector group is shown. When true, the InApp view mode and prefabs are
        /// shown; when false, isGetFullVersion is true and the GetFullVersion view mode and prefabs
        /// are shown instead.
        /// </summary>
        [InspectorOrder(1.0)]
        public bool enabled;

        [InspectorName("UIView Mode")]
        [InspectorOrder(2.0)]
        [InspectorShowIf("enabled")]
        public MageAppUIViewMode UIViewMode = MageAppUIViewMode.InAppView;

        [InspectorOrder(2.1)]
        [InspectorName("Broadcast PlayMaker Events")]
        public bool broadcastPMEvents = true;

        /// <summary>
        /// Используемый UIView режим для получения полной версии продукта
        /// </summary>
        [InspectorOrder(2.0)]
        [InspectorShowIf("isGetFullVersion")]
        public MageAppUIViewMode GetFullVersionViewMode = MageAppUIViewMode.BuyFullVersionView;

        /// <summary>
        /// UIView для ''GetFullVersion''
        /// </summary>
        [InspectorOrder(3.0)]
        [InspectorHidePrimary]
        [SerializeField]
        private Dictionary<MageAppUILang, string> _uriPrefabs;

        /// <summary>
        /// Prefab paths per language for the GetFullVersion view, read through
        /// GetFullVersionUriPrefabs.
        /// </summary>
        [InspectorOrder(3.0)]
        [InspectorHidePrimary]
        [SerializeField]
        private Dictionary<MageAppUILang, string> _uriGfVPrefabs;

        /// <summary>
        /// Время задержка перед закрытием UIView для создания эффектов. [Default = 0.2f]
        /// </summary>
        [InspectorOrder(4.1)]
        [InspectorRange(0.2f, 2.0f)]
        [InspectorTooltip("Задержка перед закрытием UIView InApp/GetFullVersion для создания эффектов")]
        public float timeWaitBeforeClose = 0.2f;

        /// <summary>
        /// Флаг - Отслеживать наличие полной врсии на мобильном устройстве
        /// </summary>
        [InspectorOrder(6.0)]
        [InspectorMargin(12)]
        [InspectorHeader("Отслеживать наличие полной врсии на устройстве")]
        public bool trackFullVersion = true;


        //
        // Property
        //

        private bool isGetFullVersion
        {
            // Exists for the InspectorShowIf attributes: it is simply the inverse of enabled.
            get { return !enabled; }
        }

        /// <summary>
        /// In-app purchase prefab path per UI language.
        /// </summary>
        [InspectorOrder(3.1)]
        [ShowInInspector]
        [InspectorShowIf("enabled")]
        public Dictionary<MageAppUILang, string> UriPrefabs
        {
            get
            {
                // A null or empty table is refilled with en, ru and cn entries pointing at the
                // InApp prefab. An assignment of null is therefore undone on the next read.
                if (_uriPrefabs == null || _uriPrefabs.Count < 1)
                {
                    _uriPrefabs = new Dictionary<MageAppUILang, string>
                    {
                        {MageAppUILang.en, "UI/InAppUIViewControl"},
                        {MageAppUILang.ru, "UI/InAppUIViewControl"},
                        {MageAppUILang.cn, "UI/InAppUIViewControl"}
                    };
                }

                return _uriPrefabs;
            }
            set { _uriPrefabs = value; }
        }

        /// <summary>
        /// Prefab paths for the GetFullVersion view. They are shown in the inspector only while
        /// in-app purchases are disabled.
        /// </summary>
        [InspectorOrder(3.1)]
        [ShowInInspector]
        [InspectorShowIf("isGetFullVersion")]
        public Dictionary<MageAppUILang, string> GetFullVersionUriPrefabs
        {
            get
            {
                // Same rebuild rule as UriPrefabs, but with defaults that point at the
                // GetFullVersion prefab.
                if (_uriGfVPrefabs == null || _uriGfVPrefabs.Count < 1)
                {
                    _uriGfVPrefabs = new Dictionary<MageAppUILang, string>
                    {
                        {MageAppUILang.en, "UI/GetFullVersionViewControl"},
                        {MageAppUILang.ru, "UI/GetFullVersionViewControl"},
                        {MageAppUILang.cn, "UI/GetFullVersionViewControl"}
                    };
                }

                return _uriGfVPrefabs;
            }
            set { _uriGfVPrefabs = value; }
        }
    }

    /// <summary>
    /// Scene Settings
    /// </summary>
    [Serializable]
    public class SceneSettings : BaseObject
    {
        /// <summary>
        /// Fixed scene indices: logo 0, main 1 and content 2. They come from code, not from the
        /// asset, so changing the build scene order also requires changing these getters.
        /// </summary>
        [ShowInInspector]
        public int LogoIndex
        {
            get { return 0; }
        }

        [ShowInInspector]
        public int MainIndex
        {
            get { return 1; }
        }

        [ShowInInspector]
        public int ContentIndex
        {
            get { return 2; }
        }

        /// <summary>
        /// The private setter means only this class, or a serializer that writes private setters,
        /// can change it. Otherwise it stays at the int default of 0.
        /// </summary>
        [InspectorMargin(6)]
        [InspectorComment(CommentType.None, "Splash scene (custom Logotype)")]
        public int SplahIndex { get; private set; }

        [InspectorMargin(6)]
        [InspectorComment(CommentType.None, "Очистка ресурсов")]
        [InspectorTooltip("Сцена для очистки ресурсов")]
        public int CleanerIndex { get; private set; }
    }

    /// <summary>
    /// UI Settings
    /// </summary>
    [Serializable]
    public class UISettings : BaseObject
    {
        /// <summary>
        /// Must equal the number of entries in the default supportedLang table below (12). Both the
        /// getter's rebuild test and the setter's acceptance test compare against it.
        /// </summary>
        private const int LangCount = 12;
        
        private const string defaultUrlHome = "http://www.samplestudio.example"; // default app home page url
        private const string defaultUrlSupport = "http://www.samplestudio.example"; // default app support page url

        /// <summary>
        /// Per-language enabled flags. Reads go through supportedLang, which rebuilds this table
        /// whenever it holds fewer than LangCount entries.
        /// </summary>
        [InspectorHidePrimary]
        [SerializeField]
        private Dictionary<MageAppUILang, bool> _supportedLang; /// для отслеживания языка в Scene's

        [InspectorHidePrimary]
        [SerializeField]
        private bool _isMultiLang = true;

        [InspectorHidePrimary]
        [SerializeField]
        private MageAppUILang _defaultLang = MageAppUILang.en;


        [InspectorComment(CommentType.None, "Screen SleepTimeout.NeverSleep = -1 or SleepTimeout.SystemSetting = -2")]
        public int sleepTimeout = -1;

        /// <summary>
        /// Cache for defaultLangStr, filled on that property's first read.
        /// </summary>
        private string _defaultLangStr = string.Empty; /// задается при установке _defaultLang; 

        /// <summary>
        /// Not serialized, so every new object starts with "SingleClick" no matter what was set
        /// before saving.
        /// </summary>
        [NonSerialized]
        private string _clickName = "SingleClick"; /// имя аудиофайла клика

        [ShowInInspector]
        [InspectorComment(CommentType.None, "!R")]
        public bool isMultiLang
        {
            get { return _isMultiLang; }
            // The private setter means outside code can only read this flag. Changing it also
            // toggles the supportedLang inspector field through InspectorShowIf.
            private set { _isMultiLang = value; }
        }

        [InspectorComment(CommentType.None,"!R")]
        [ShowInInspector]
        public MageAppUILang defaultLang
        {
            get { return _defaultLang; }
            private set
            {
                // Only en, ru and cn are accepted. Any other value is logged as an error and the
                // previous default language stays in place.
                if (value == MageAppUILang.en || value == MageAppUILang.ru || value == MageAppUILang.cn)
                {
                    _defaultLang = value;    
                }
                else
                {
                    Debug.LogError(MgUnityExtension.AddTime("AppSettings:DefaultLang: '") + value + "' no suppoerted value!");
                }
            }
        }

        [Obsolete("AppSettings - use property defaultLang")]
        public MageAppUILang DefaultLang
        {
            get { return _defaultLang; }
        }

        public string defaultLangStr
        {
            get
            {
                // Computed once and cached. The defaultLang setter does not clear the cache, so a
                // later change of defaultLang is not reflected here once a non-empty name has been
                // stored.
                if (string.IsNullOrEmpty(_defaultLangStr))
                {
                    _defaultLangStr = Enum.GetName(typeof(MageAppUILang), defaultLang);   
                }

                return _defaultLangStr;
            }
        }

        [Obsolete("AppSettings - use property defaultLangStr")]
        public string DefaultLangStr
        {
            get { return defaultLangStr; }
        }

        /// <summary>
        /// Returns a dictionary of supported languages
        /// </summary>
        [ShowInInspector]
        [InspectorShowIf("_isMultiLang")]
        public Dictionary<MageAppUILang, bool> supportedLang
        {
            get
            {
                // A table with 11 or fewer entries is discarded entirely, user flags included, and
                // replaced by the defaults (only en and ru on). A table with 12 or more is
                // returned unchanged, and its keys are not checked.
                if (_supportedLang == null || _supportedLang.Count < LangCount)
                {
                    // Clearing empties the old dictionary object itself, so any other code still
                    // holding a reference to it sees an empty table.
                    if (_supportedLang != null) _supportedLang.Clear();

                    #region Default

                    _supportedLang = new Dictionary<MageAppUILang, bool>()
                    {
                        {MageAppUILang.none, false},
                        {MageAppUILang.en, true},
                        {MageAppUILang.ru, true},
                        {MageAppUILang.jp, false},
                        {MageAppUILang.fr, false},
                        {MageAppUILang.sp, false},
                        {MageAppUILang.it, false},
                        {MageAppUILang.pt, false},
                        {MageAppUILang.de, false},
                        {MageAppUILang.cn, false},
                        {MageAppUILang.kr, false},
                        {MageAppUILang.tr, false}
                    };

                    #endregion
                }
                return _supportedLang;
            }
            set
            {
                // Any assignment that is null or does not have exactly 12 entries is silently
                // ignored, and the previous table stays.
                if (value != null && value.Count == LangCount)
                {
                    _supportedLang = value;
                }
            }
        }

        [Obsolete("AppSettings - use property supportedLang")]
        public Dictionary<MageAppUILang, bool> SupportedLang
        {
            get { return supportedLang; }
        }

        [ShowInInspector]
        [InspectorMargin(12)]
        [InspectorComment(CommentType.None, "Сайт: домашняя страница")]
        public string UrlHome
        {
            // Home and support addresses are compiled-in constants with no serialized override.
            get { return defaultUrlHome; }
        }

        [ShowInInspector]
        [InspectorComment(CommentType.None, "Сайт: страница поддержки")]
        public string UrlSupport
        {
            get { return defaultUrlSupport; }
        }

        [ShowInInspector]
        [InspectorComment(CommentType.None, "Путь к текстовым assets в Resources")]
        public string UriTexts
        {
            get { return "UI/Texts/"; }
        }

        [ShowInInspector]
        [InspectorComment(CommentType.None, "Путь к текстурам в Resources")]
        public string UriTextures
        {
            get { return "UI/Textures/"; }
        }

        [ShowInInspector]
        [InspectorComment(CommentType.None, "Путь к звуковым эффектам в Resources")]
        public string UriSounds
        {
            get { return "UI/Sounds/"; }
        }

        [ShowInInspector]
        [InspectorComment(CommentType.None, "Имя аудиофайла клика")]
        public string clickName
        {
            get { return _clickName; } 
            // Private, so only this class can rename the click sound. Null or empty input falls
            // back to "SingleClick" instead of storing a blank name.
            private set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    _clickName = value;
                }
                else
                {
                    _clickName = "SingleClick";
                }
            }
        }

        /// <summary>
        /// Return property assembly Uri to sound click file
        /// </summary>
        /// <returns>"UI/Sounds/" + _clickName</returns>
        [ShowInInspector]
        public string UriClick
        {
            // Concatenates the sounds folder and the click name; with the default name this gives
            // "UI/Sounds/SingleClick".
            get { return UriSounds + clickName; }
        }

    }
    
    /// <summary>
    /// Effect settings
    /// </summary>
    [Serializable]
    public class EffectSettings : BaseObject
    {
        /// <summary>
        /// Параметры эффекта при затемнении и высвечивании
        /// </summary>
        [InspectorTooltip("Параметры по умолчанию для ScreenFading")]
        public FadingParams fading;

        /// <summary>
        /// Параметры эффекта при затемнении и высвечивании
        /// </summary>
        [InspectorTooltip("Параметры по умолчанию для фона затемнения Parental Gate")]
        public BackScreenParams parentalGateBackScreen;
    }

    /// <summary>
    /// Application information: Name, Bundle identifier, etc. 
    /// </summary>
    [Serializable]
    public class AppInformation : BaseObject
    {
        /// <summary>
        /// Код используемый для сборки APK расширения
        /// </summary>
        private enum AppConfigAssetsGroup
        {
            None,
            Icons,
            SplashImage,
            Manifest
        };

        #region Default

        /// <summary>
        /// Fallback values for identity fields. defaultProductName also serves as the fallback
        /// short bundle id in several lookups below.
        /// </summary>
        private const string defaultPrefixBundleId = "com.samplestudio";

        private const string defaultCompanyName = "Sample Studio Ltd.";

        private const string defaultProductName = "dummy";

        #endregion

        /// <summary>
        /// Product name per app type. productName reads and writes the entry for _activeAppType.
        /// </summary>
        [InspectorHidePrimary]
        [SerializeField]
        [InspectorOrder(1.1)]
        private Dictionary<MageAppType, string> _productNames;

        /// <summary>
        /// Selector for every per-app-type dictionary in AppInformation, and also for
        /// AppSettings.PNS. Defaults to Full.
        /// </summary>
        [InspectorOrder(1.2)]
        [InspectorHidePrimary]
        [SerializeField]
        private MageAppType _activeAppType = MageAppType.Full;

        [InspectorOrder(1.3)]
        [InspectorHidePrimary]
        [SerializeField]
        private Dictionary<MageAppType, string> _bundleVersions;

        [InspectorOrder(2.1)]
        [InspectorHidePrimary]
        [SerializeField]
        private MageAppCategory _productCategory;

        [InspectorOrder(3.1)]
        [InspectorHidePrimary]
        [SerializeField]
        private Dictionary<MageAppType, string> _appIds;

        /// <summary>
        /// Not serialized: the fullVersionAppUrlScheme cache starts empty for each new object and
        /// is filled on first read.
        /// </summary>
        [NonSerialized]
        private string _fullVersionAppUrlScheme = string.Empty;

        [InspectorOrder(3.3)]
        [InspectorHidePrimary]
        [SerializeField]
        private Dictionary<MageAppType, string> _shortBundleIds;

        /// <summary>
        /// Reverse-domain prefix joined with a short id to form bundle identifiers, for example
        /// "com.samplestudio" plus "puzzle" gives "com.samplestudio.puzzle".
        /// </summary>
        [InspectorOrder(3.35)]
        [InspectorHidePrimary]
        [SerializeField]
        private string _prefixBundleId = defaultPrefixBundleId;

        [InspectorOrder(7.0)]
        [ShowInInspector]
        [InspectorDivider]
        [InspectorMargin(12)]
        [InspectorHeader("Android settings")]
        [InspectorComment(CommentType.Info, "Магазин распространения:")]
        [InspectorShowIf("isAndroid")]
        public MageAppAndroidStore androidStore;

        /// <summary>
        /// APK expansion flag per app type, read and written through splitBinary.
        /// </summary>
        [InspectorHidePrimary]
        [SerializeField]
        private Dictionary<MageAppType, bool> _splitBinary;

        /// <summary>
        /// Patch OBB flag per app type. The usePatchOBB getter also requires splitBinary to be
        /// true.
        /// </summary>
        [InspectorHidePrimary]
        [SerializeField]
        private Dictionary<MageAppType, bool> _usePatchOBB;

        private string GetAppConfigUriPath(AppConfigAssetsGroup assetsGroup, bool commonConfig = false, string subPath = null)
        {
            string path = string.Empty;
            return path;
        }

        [InspectorOrder(1.10)]
        [ShowInInspector]
        public string companyName
        {
            // Always the compiled-in company name; nothing serialized can override it.
            get { return defaultCompanyName; }
        }

        [InspectorOrder(1.11)]
        [ShowInInspector]
        public string productName
        {
            get
            {
                // lazy init
                if (_productNames == null)
                {
                    _productNames = new Dictionary<MageAppType, string>();
                }

                // Reads the entry for the active app type, passing defaultProductName ("dummy") to
                // SafeGet as the fallback.
                return _productNames.SafeGet(_activeAppType, defaultProductName);
            }
            set
            {
                // lazy init
                if (_productNames == null) _productNames = new Dictionary<MageAppType, string>();
                // Writes only the active app type's entry. Names stored for other app types are
                // left alone.
                _productNames.SafeSet(_activeAppType, value);
            }
        }

        [InspectorMargin(12)]
        [InspectorOrder(1.21)]
        [ShowInInspector]
        public MageAppType activeAppType
        {
            get { return _activeAppType; }
            // Switching this changes what every per-app-type property returns, including
            // bundleIdentifier and AppSettings.PNS.
            set { _activeAppType = value; }
        }

        [InspectorHidePrimary]
        [Obsolete("use property activeAppType")]
        public MageAppType ActiveAppType
        {
            get { return _activeAppType; }
        }

        public string activeAppTypeStr
        {
            // Enum.GetName returns null when the stored value is not a defined MageAppType member.
            get { return Enum.GetName(typeof (MageAppType), _activeAppType); }
        }

        [Obsolete("use property activeAppTypeStr")]
        public string ActiveAppTypeStr
        {
            get { return Enum.GetName(typeof (MageAppType), _activeAppType); }
        }

        private Version GetVersion(string ver)
        {
            // This fallback is returned for text that fails the digits-and-dots pattern, such as
            // "1.0-beta". It is also returned for text that matches but that Version rejects, such
            // as "5" (Version needs at least two components) or "1..2"; the empty catch swallows
            // those exceptions.
            Version version = new Version(1,0,0,1);
            // check regex
            if (Regex.IsMatch(ver, bundleVersionPattern))
            {
                var match = Regex.Match(ver, bundleVersionPattern);
                try
                {
                    // Groups[0] is the whole match; the pattern is anchored at both ends, so it is
                    // the entire input string.
                    var v = new Version(match.Groups[0].Value);
                    // Missing components come back from Version as -1 and are clamped here. For
                    // example, "2.3" parses with Build and Revision of -1 and becomes 2.3.0.0.
                    int vMaj = v.Major < 0 ? 1 : v.Major;
                    int vMin = v.Minor < 0 ? 0 : v.Minor;
                    int vBuild = v.Build < 0 ? 0 : v.Build;
                    int vRev = v.Revision < 0 ? 0 : v.Revision;
                    version = new Version(vMaj, vMin, vBuild, vRev);
                }
                catch {}
            }

            return version;
        }

        private int GetBundleCode(Version version)
        {
            return (1000*(1000*version.Major + 100*version.Minor + version.Build) + version.Revision);
        }

        [ShowInInspector]
        [InspectorOrder(1.31)]
        public string bundleVersion
        {
            get
            {
                if (_bundleVersions == null)
                {
                    _bundleVersions = new Dictionary<MageAppType, string>();
                }

                return _bundleVersions.SafeGet(_activeAppType, "1.0.0.0");
            }
            private set
            {
                if (_bundleVersions == null)
                {
                    _bundleVersions = new Dictionary<MageAppType, string>();
                }
                // Stores the raw string for the active app type only. The text is not normalised,
                // so a value such as "abc" is stored as given.
                _bundleVersions.SafeSet(_activeAppType, value);
                #region Version & BuildCode

                Version version = GetVersion(value);
            
                #endregion

            }
        }

        /// <summary>
        /// Routes through bundleVersion's private setter, so the new version is recorded for the
        /// current activeAppType only.
        /// </summary>
        public void UpdateBuildVersion(string newVersion, bool updatePlayerSetings = true)
        {
            bundleVersion = newVersion;
        }

        [InspectorDivider]
        [InspectorOrder(2.11)]
        [ShowInInspector]
        [InspectorMargin(12)]
        public MageAppCategory productCategory
        {
            get { return _productCategory; }
            private set { _productCategory = value; }
        }

        [InspectorOrder(3.11)]
        [InspectorIndent]
        [ShowInInspector]
        [InspectorMargin(12)]
        [InspectorHeader("Application ID:")]
        [InspectorDivider]
        [InspectorTooltip("App ID приложения используется при поиске в AppStore, etc.")]
        public string appId
        {
            // Always the computed bundleIdentifier. The empty setter accepts assignments and
            // discards them.
            get { return bundleIdentifier; }
            // для приложений из AppsDev в результате сборки поле равно application bundle identifier
            private set { }
        }

        public string appUrlScheme
        {
            get { return appId; }
        }

        [InspectorOrder(3.2)]
        [InspectorIndent]
        [InspectorComment(CommentType.Warning, "App ID полной версии приложения!")]
        [InspectorMargin(12)]
        [ShowInInspector]
        [InspectorTooltip("Используется в Lite версии: GetFullVersion, etc.!")]
        public string fullVersionAppId
        {
            get
            {
                // For a Full build this returns the Freemium bundle id; for Lite or Freemium
                // builds it returns the Full bundle id. Missing short ids turn into the prefix
                // plus ".*" through GetBundleIdentifier.
                return activeAppType == MageAppType.Full
                    ? GetBundleIdentifier(MageAppType.Freemium)
                    : GetBundleIdentifier(MageAppType.Full);
            }
            // для приложений из AppsDev в результате сборки поле равно application bundle identifier
            private set { }
        }

        [InspectorOrder(3.21)]
        [InspectorIndent]
        [InspectorComment(CommentType.Warning, "App ID лайт версии приложения!")]
        [InspectorMargin(12)]
        [ShowInInspector]
        public string liteVersionAppId
        {
            get
            {
                // For a Full build this returns the Freemium bundle id, and otherwise the Lite
                // one. A Lite build therefore gets its own identifier here.
                return activeAppType == MageAppType.Full
                    ? GetBundleIdentifier(MageAppType.Freemium)
                    : GetBundleIdentifier(MageAppType.Lite);
            }
            // для приложений из AppsDev в результате сборки поле равно application bundle identifier
            private set { }
        }

        public string GetFullVersionUri()
        {
            string appUrl = "market://details?id=" + GetBundleIdentifier(MageAppType.Full);
            return appUrl;
        }

        public string GetUriInStore(string appId = null)
        {
            if (string.IsNullOrEmpty(appId)) appId = this.appId;

            string appUrl = "http://www.samplestudio.example/";

            return appUrl;
        }

        [NotSerialized]
        public string fullVersionAppUrlScheme
        {
            // Caches fullVersionAppId on first read. Later changes to activeAppType or to short
            // ids do not update the cached value for the life of this object.
            get
            {
                // lazy init
                if (string.IsNullOrEmpty(_fullVersionAppUrlScheme))
                {
                    _fullVersionAppUrlScheme = fullVersionAppId;
                }

                return _fullVersionAppUrlScheme;
            }
        }

        /// <summary>
        /// Returns the cached scheme from fullVersionAppUrlScheme, which is simply the full-version
        /// bundle id.
        /// </summary>
        public string GetFullVersionAppUrl()
        {
            return fullVersionAppUrlScheme;
        }

        public string GetAppsDevUri()
        {
            return "http://www.samplestudio.example/";
        }

        [InspectorOrder(3.31)]
        [InspectorDivider]
        [InspectorMargin(8)]
        [ShowInInspector]
        public string shortBundleId
        {
            // Short bundle id for the active app type, using the same per-type dictionary as the
            // full and lite variants below.
            get
            {
                if (_shortBundleIds == null)
                {
                    _shortBundleIds = new Dictionary<MageAppType, string>();
                }

                // defaultProductName ("dummy") is passed as the fallback, so bundleIdentifier's
                // ".*" form is reached only when the stored value itself is null or empty.
                return _shortBundleIds.SafeGet(_activeAppType, defaultProductName);
            }
            private set
            {
                if (_shortBundleIds == null) _shortBundleIds = new Dictionary<MageAppType, string>();

                _shortBundleIds.SafeSet(_activeAppType, value);
            }
        }

        public string fullVersionShortBundleId
        {
            // Both branches read the Full entry, since _activeAppType equals Full in the first
            // one; the result does not depend on the active type.
            get
            {
                // lazy init
                if (_shortBundleIds == null) _shortBundleIds = new Dictionary<MageAppType, string>();

                if (_activeAppType == MageAppType.Full)
                {
                    return _shortBundleIds.SafeGet(_activeAppType, defaultProductName);
                }
                return _shortBundleIds.SafeGet(MageAppType.Full, defaultProductName);
            }
        }

        public string liteVersionShortBundleId
        {
            get
            {
                // lazy init
                if (_shortBundleIds == null) _shortBundleIds = new Dictionary<MageAppType, string>();

                // Always reads the Lite entry, whatever the active type is.
                return _shortBundleIds.SafeGet(MageAppType.Lite, defaultProductName);
            }
        }

        /// <summary>
        /// Определяет является ли appId данного приложения.
        /// </summary>
        public bool IsCurrentAppProduct(string shortBundleId)
        {
            // lazy init
            if (_shortBundleIds == null) _shortBundleIds = new Dictionary<MageAppType, string>();

            // Lite
            string val = _shortBundleIds.SafeGet(MageAppType.Lite, defaultProductName);
            // The argument is compared against the Lite, Full and Freemium short ids in turn, with
            // an exact, case-sensitive string match. Each lookup passes defaultProductName as the
            // fallback, so the comparison also covers the "dummy" fallback for types with no
            // stored id.
            if (val == shortBundleId) return true;

            // Full
            val = _shortBundleIds.SafeGet(MageAppType.Full, defaultProductName);
            if (val == shortBundleId) return true;

            // Freemium
            val = _shortBundleIds.SafeGet(MageAppType.Freemium, defaultProductName);
            if (val == shortBundleId) return true;

            return false;
        }

        [InspectorOrder(3.36)]
        [ShowInInspector]
        public string prefixBundleId
        {
            get { return _prefixBundleId; }
            private set { _prefixBundleId = value; }
        }

        public string GetLowerInvariantPrefixBundleId()
        {   // используется при переименовании инструментами для дистрибуции
            // Lower-cases with invariant culture, so the result does not depend on the device
            // locale.
            return _prefixBundleId.ToLowerInvariant();
        }

        [NotSerialized]
        [InspectorOrder(3.4)]
        [InspectorMargin(12)]
        [InspectorIndent]
        [InspectorDivider]
        [InspectorHeader("Application Bundle Identifier:")]
        [InspectorTooltip("!C BundleIdentifier = prefixBundleId + shortBundleId")]
        [ShowInInspector]
        public string bundleIdentifier
        {
            // Joins prefix and short id with a dot. For example, "com.samplestudio" and "puzzle"
            // give "com.samplestudio.puzzle", while a stored empty short id gives
            // "com.samplestudio.*".
            get
            {
                var bundleId = shortBundleId;
                if (string.IsNullOrEmpty(bundleId)) bundleId = prefixBundleId + ".*"; // no shortBundleId
                else bundleId = prefixBundleId + "." + bundleId;

                return bundleId;
            }
        }

        /// <summary>
        /// Unlike bundleIdentifier, this passes string.Empty as the fallback, so an app type with
        /// no stored short id yields the wildcard "prefix.*" rather than "prefix.dummy".
        /// </summary>
        public string GetBundleIdentifier(MageAppType appType)
        {
            // With no table at all, every app type maps to the wildcard identifier.
            if (_shortBundleIds == null)
            {
                return _prefixBundleId + ".*";
            }

            string val = _shortBundleIds.SafeGet(appType, string.Empty);

            if (string.IsNullOrEmpty(val)) return _prefixBundleId + ".*";
            
            return _prefixBundleId + "." + val;
        }

        [NotSerialized]
        public bool isAndroid
        {
            // Always true, so the Android store and splitBinary fields are always shown in the
            // inspector.
            get { return true; }
        }

        [NotSerialized]
        public bool isAndroidOBB
        {
            // Always false, which keeps usePatchOBB hidden in the inspector through its
            // InspectorShowIf.
            get { return false; }
        }

        [InspectorMargin(10)]
        [InspectorOrder(7.20)]
        [InspectorHeader("APK Expansion")]
        [ShowInInspector]
        [InspectorShowIf("isAndroid")]
        public bool splitBinary
        {
            get
            {
                // lazy init
                if (_splitBinary == null)
                {
                    _splitBinary = new Dictionary<MageAppType, bool>()
                    {
                        {MageAppType.Full, false},
                        {MageAppType.Lite, false},
                        {MageAppType.Freemium, false}
                    };
                }

                // Reads the active app type's flag, passing false to SafeGet as the fallback.
                bool result = _splitBinary.SafeGet(_activeAppType, false);

                return result;
            }
            private set
            {
                // lazy init
                if (_splitBinary == null)
                {
                    _splitBinary = new Dictionary<MageAppType, bool>()
                    {
                        {MageAppType.Full, false},
                        {MageAppType.Lite, false},
                        {MageAppType.Freemium, false}
                    };
                }

                // Writes only the active app type's flag. It is private, so outside code cannot
                // change it.
                _splitBinary.SafeSet(_activeAppType, value);
            }
        }

        [InspectorOrder(7.21)]
        [ShowInInspector]
        [InspectorShowIf("isAndroidOBB")]
        public bool usePatchOBB
        {
            get
            {
                // lazy init
                if (_usePatchOBB == null)
                {
                    _usePatchOBB = new Dictionary<MageAppType, bool>()
                    {
                        {MageAppType.Full, false},
                        {MageAppType.Lite, false},
                        {MageAppType.Freemium, false}
                    };
                }
                bool result = _usePatchOBB.SafeGet(_activeAppType, false);
                // A patch OBB is reported only when split binary is also on for the active type.
                // For example, a stored true with splitBinary false returns false.
                return result && splitBinary;
            }
            private set
            {
                // lazy init
                if (_usePatchOBB == null)
                {
                    _usePatchOBB = new Dictionary<MageAppType, bool>()
                    {
                        {MageAppType.Full, false},
                        {MageAppType.Lite, false},
                        {MageAppType.Freemium, false}
                    };
                }

                _usePatchOBB.SafeSet(_activeAppType, value);
            }
        }
    }

    #endregion
}
