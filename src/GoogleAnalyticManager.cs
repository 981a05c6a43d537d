using UnityEngine;

public class GoogleAnalyticManager : Rooster.SingletonGame<GoogleAnalyticManager>
{
	/// <summary>
	/// The version prefixes are used to categorize
	/// the tracking ID by platform, so if the generated
	/// identifier was our unity project it would be something
	/// like Android-GoogleAnalyticsPlugin-Unity-v1.0.1 for
	/// the Android version of the project.
	/// </summary>
	private const string WIN = "WIN-";
	private const string MAC = "OSX-";
	private const string WEB = "Web-";
	private const string ANDROID = "Android-";
	private const string IOS = "IOS-";
	private const string EDITOR = "Editor-";
	private const string UNKNOWN = "unknown-";

	/// <summary>
	/// Should analytic be initializzed
	/// </summary>
	public bool init;
	/// <summary>
	/// The name of your product.
	/// Will be sent along with your product's version. 
	/// Best practice is to use the name of your .apk if possible,
	/// since it's probably unique.
	/// </summary>
	public string gameName;
	/// <summary>
	/// The version of the game being tracked.
	/// </summary>
	public string version = "0.1.0";

	/// <summary>
	/// The string provided by the Google Analytic service used
	/// to categorize the data.
	/// </summary>
	public string GOOGLE_ID = "UA-12345678-9";

	/// <summary>
	/// If true - will report any Unity engine log errors as exceptions.
	/// </summary>
	public bool logExceptions = true;
	public bool gatherSystemInfo = true;
	public bool logInEditor = false;

	private int playerDeaths;

	void Start()
	{
		if (init)
		{
			// Editor sessions skip all setup unless logInEditor is set.
			if (Application.isEditor && !logInEditor)
			{
				return;
			}

			string PLATFORM;

			// Editor and web player are checked before the platform switch, so they take
			// precedence over it.
			if (Application.isEditor)
			{
				PLATFORM = EDITOR;
			}
			else if (Application.isWebPlayer)
			{
				PLATFORM = WEB;
			}
			else
			{
				switch(Application.platform)
				{
					case RuntimePlatform.IPhonePlayer:
						PLATFORM = IOS;
						break;
					case RuntimePlatform.Android:
						PLATFORM = ANDROID;
						break;
					case RuntimePlatform.WindowsPlayer:
						PLATFORM = WIN;
						break;
					case RuntimePlatform.OSXPlayer:
						PLATFORM = MAC;
						break;
					default:
						PLATFORM = UNKNOWN;
						break;
				}
			}
			
			// The prefix already ends in a dash. For example, Android with gameName "Runner" and
			// version "0.1.0" gives "Android-Runner-v0.1.0".
			PLATFORM += gameName;
			
			PLATFORM += "-v" + version;
			
			GoogleAnalytics.Initialize(GOOGLE_ID, gameName, PLATFORM, null);
			
			GoogleAnalytics.autoHandleExceptionLogging = logExceptions;
			GoogleAnalytics.gatherSystemInformation = gatherSystemInfo;
			GoogleAnalytics.logToConsole = true;

			// This is sent only once setup above has run.
			ReportEvent("StartGame", "Init Analytics");
		}
	}

	/// <summary>
	/// Every event is sent with an empty label and a value of 0.
	/// </summary>
	public void ReportEvent(string eventType, string message)
	{
		GoogleAnalytics.LogEvent(eventType, message, string.Empty, 0);
	}

	public void ReportScreen(string screen)
	{
		GoogleAnalytics.LogScreenView(screen);
	}

	void OnApplicationQuit()
	{
		ReportEvent("EndGame", "User Exit Games");
		// Lifetime is in whole milliseconds since startup, truncated. For example, 12.3456 s gives
		// 12345.
		GoogleAnalytics.LogTiming("EndGame", "Lifetime", "EndGame", (int)(Time.realtimeSinceStartup*1000));
	}
}
