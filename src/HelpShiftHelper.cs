// Stand-in for the Helpshift help-desk service: it records and logs the calls, nothing more.
public static class HelpShiftHelper
{
	public static string apiKey;
	public static string domainName;
	public static string appID;

	public static void Helpshift_Init(string apiKey, string domainName, string appID)
	{
		HelpShiftHelper.apiKey = apiKey;
		HelpShiftHelper.domainName = domainName;
		HelpShiftHelper.appID = appID;
		LogUtil.GetInstance().WriteGame("Helpshift_Init " + apiKey + " " + domainName + " " + appID);
	}

	public static void HelpShift_ShowFAQ()
	{
		LogUtil.GetInstance().WriteGame("HelpShift_ShowFAQ");
	}
}
