/*
 * Sets up the tablet application's shared services and view models. The constructor registers the
 * three service clients as transient and the three view models as singletons in the toolkit's
 * default Ioc container, then configures AutoMapper and log4net and migrates user settings. View
 * models are resolved from that container on every property read, so the constructor must run
 * before any binding reads them. Content size changes are broadcast as SizeChangedMessage, and
 * static helpers find the locator through the "Locator" application resource.
 */
using System.Reflection;
using System.Windows;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Messaging;
using log4net;
using log4net.Config;
using ZALDATIX.ERP.TabletApplication.ERPServiceReference;
using ZALDATIX.ERP.TabletApplication.FileServiceReference;
using ZALDATIX.ERP.TabletApplication.Managers;
using ZALDATIX.ERP.TabletApplication.Properties;
using ZALDATIX.ERP.TabletApplication.SecurityServiceReference;
using ZALDATIX.ERP.UI.Shared.Configuration;
using ZALDATIX.ERP.UI.Shared.Messages;
using Microsoft.Extensions.DependencyInjection;

namespace ZALDATIX.ERP.TabletApplication.ViewModel;

public class ViewModelLocator
{
    public static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private double _contentHeight;

    private double _contentWidth;

    public ViewModelLocator()
    {
        // Transient clients give each resolution a new WCF client, while the singleton view models
        // return the same instance every time.
        var serviceProvider = new ServiceCollection()
            .AddTransient<ISecurityService, SecurityServiceClient>()
            .AddTransient<IERPService, ERPServiceClient>()
            .AddTransient<IFileService, FileServiceClient>()
            .AddSingleton<MainViewModel>()
            .AddSingleton<SplashScreenViewModel>()
            .AddSingleton<LoginViewModel>()
            .BuildServiceProvider();
        // Ioc.Default accepts configuration only once, so constructing a second locator throws
        // here.
        Ioc.Default.ConfigureServices(serviceProvider);

        AutoMapperConfiguration.Configure();
        XmlConfigurator.Configure();
        try
        {
            // Copies settings from a previously installed version, then clears and saves the flag
            // so the upgrade runs once; any failure is swallowed.
            if (Settings.Default.UpgradeRequired)
            {
                Settings.Default.Upgrade();
                Settings.Default.UpgradeRequired = false;
                Settings.Default.Save();
            }
        }
        catch
        {
            // ignored
        }
    }

    /// <summary>
    /// ToString(3) keeps major.minor.build, e.g. 1.4.2 from 1.4.2.0.
    /// </summary>
    public static string CurrentVersion => Assembly.GetExecutingAssembly().GetName().Version.ToString(3);

    #region Size

    public double ContentWidth
    {
        get => _contentWidth;

        set
        {
            _contentWidth = value;
            // Each setter sends both dimensions, so a width change also reports the current
            // height.
            WeakReferenceMessenger.Default.Send(new SizeChangedMessage(ContentWidth, ContentHeight));
        }
    }

    public double ContentHeight
    {
        get => _contentHeight;

        set
        {
            _contentHeight = value;
            WeakReferenceMessenger.Default.Send(new SizeChangedMessage(ContentWidth, ContentHeight));
        }
    }

    /// <summary>
    /// NaN when no "Locator" resource exists or it is not a ViewModelLocator.
    /// </summary>
    public static double ContentWidthValue =>
        (Application.Current.TryFindResource("Locator") as ViewModelLocator)?.ContentWidth
        ?? double.NaN;

    public static double ContentHeightValue =>
        (Application.Current.TryFindResource("Locator") as ViewModelLocator)?.ContentHeight
        ?? double.NaN;

    #endregion

    #region View model instances from service provider

    public SplashScreenViewModel SplashScreen => Ioc.Default.GetRequiredService<SplashScreenViewModel>();

    public MainViewModel Main => Ioc.Default.GetRequiredService<MainViewModel>();

    public LoginViewModel Login => Ioc.Default.GetRequiredService<LoginViewModel>();

    #endregion

    public static void StaticCleanup()
    {
    }

    internal static void ShutDown(bool showUserWarning = true)
    {
        // Exits with code -1 only when UserManager.CanDisconnect allows it; otherwise nothing
        // happens.
        if (UserManager.CanDisconnect())
        {
            if (showUserWarning)
                Application.Current.Shutdown(-1);
            else
                Application.Current.Shutdown(-1);
        }
    }

    public void Cleanup()
    {
        // Main resolves the singleton, so cleanup acts on the instance the views are bound to.
        Main.Cleanup();
    }
}
