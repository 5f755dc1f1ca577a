/*
 * Sets up the process-wide services once at startup. Awake turns off logging, then binds a single
 * instance of each service into Injector so later lookups share it. GameBehavior looks up App and
 * DrawingServiceSituation through Injector lazily, so these bindings must exist before it first
 * asks. Localization is loaded before the user and configuration services are bound.
 */
using UnityEngine;

public class LoadManager : MonoBehaviour {

    public void Awake()
    {
        // Silences every Debug.Log call, including GameBehavior's score and error traces.
        Debug.unityLogger.logEnabled = false;
        Debug.developerConsoleVisible = false;

        // Bind singletons, ensure singletons are single instance
        Injector.Bind<App>(new App());

        Injector.Bind<DrawingService>(new DrawingService());
        Injector.Bind<DrawingServiceEmotion>(new DrawingServiceEmotion());
        Injector.Bind<DrawingServiceSituation>(new DrawingServiceSituation());

        Injector.Bind<GalleryService>(new GalleryService());
        Injector.Bind<CameraService>(new CameraService());

        Injector.Bind<ServerApiService>(new ServerApiService());

        Injector.Bind<EmotionsGameService>(new EmotionsGameService());
        Injector.Bind<EmotionsGameLotoService>(new EmotionsGameLotoService());
        Injector.Bind<EmotionsGamePexesoService>(new EmotionsGamePexesoService());
        Injector.Bind<EmotionsGameOneInRowService>(new EmotionsGameOneInRowService());

        Injector.Bind<SituationsGameOneInRowService>(new SituationsGameOneInRowService());
        Injector.Bind<SituationsGameService>(new SituationsGameService());

        // Localization is done before the Configuration service is loaded
        var locSrv = new LocalizationService();
        // The locale is loaded before its service is bound, and before the configuration service
        // below is created.
        locSrv.LoadLocale();
        Injector.Bind<LocalizationService>(locSrv);

        Injector.Bind<UserService>(new UserService());

        // Configuration is loaded after locale
        var configSrv = new ConfigurationService();
        Injector.Bind<ConfigurationService>(configSrv);
        // Configuration loads only after its service is bound, so the binding is already
        // registered while loading runs.
        configSrv.LoadConfiguration();
    }
}
