using UnityEngine;

public class AndroidPlugin : MonoBehaviour {

	#if UNITY_ANDROID

	private static AndroidJavaObject activityContext = null;

	// GOOGLE ANALYTICS
	public static void GAStartSession(string trackId)
	{
		
		using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.dorvaria.bocialphabet.Main"))
		{
			unityPlayerClass.CallStatic("startSession", new object[]{ trackId } );
		}
	}	

	public static bool GAIsAvailable()
	{
		bool available = false;
		using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.dorvaria.bocialphabet.Main"))
		{
			available = unityPlayerClass.CallStatic<bool>("isAvailable");
		}
		return available;
	}

	public static void GALogScreen(string screenName)
	{
		using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.dorvaria.bocialphabet.Main"))
		{
			unityPlayerClass.CallStatic("logScreen", new object[]{ screenName } );
		}
	}

	public static void GALogEvent(string category, string action, string label)
	{
		using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.dorvaria.bocialphabet.Main"))
		{
			unityPlayerClass.CallStatic("logEvent", new object[]{ category, action, label } );
		}
	}

	public static void GALogTimedEvent(string category, string variable, string label, long time)
	{
		using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.dorvaria.bocialphabet.Main"))
		{
			unityPlayerClass.CallStatic("logTimedEvent", new object[]{ category, variable, label, time } );
		}
	}

    // PARSE.COM

    public static void setPushCallback(string obj, string method)
    {
        using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.dorvaria.bocialphabet.Main"))
        {
            unityPlayerClass.CallStatic("setPushCallback", new object[] { obj, method });
        }
    }

    public static void showDialog(string title, string message, string neutral, string positive, string negative, string obj, string method)
    {
        AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.dorvaria.bocialphabet.Main");
        try
        {
            activityContext = unityPlayerClass.GetStatic<AndroidJavaObject>("mContext");
        }
        finally
        {
            if (unityPlayerClass != null) unityPlayerClass.Dispose();
        }        

        activityContext.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            activityContext.Call("createAlertDialog", title, message, neutral, positive, negative, obj, method);
            activityContext.Call("showAlertDialog");
        }));
    }

    public static void ParseSubscribeChannel(string channel, string obj, string method)
    {
        using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.dorvaria.bocialphabet.Main"))
        {
            unityPlayerClass.CallStatic("subscribeChannel", new object[]{ channel, obj, method });
        }
    }

    public static void ParseUnsubscribeChannel(string channel, string obj, string method)
    {
        using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.dorvaria.bocialphabet.Main"))
        {
            unityPlayerClass.CallStatic("unsubscribeChannel", new object[]{ channel, obj, method });
        }
    }

	#endif
}
