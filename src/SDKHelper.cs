/// <summary>
/// Thin forwards to HelpShiftHelper; Destroy and AdjustGameLevelData have empty bodies and do
/// nothing.
/// </summary>
public static class SDKHelper
{
    public static void Destroy()
    {
    }

	/// <summary>
	/// Helpshift init.
	/// </summary>
	/// <param name="apiKey">API key.</param>
	/// <param name="domainName">Domain name.</param>
	/// <param name="appID">App ID.</param>
	public static void Helpshift_Init(string apiKey, string domainName, string appID)
    {
        HelpShiftHelper.Helpshift_Init(apiKey, domainName, appID);
    }

    public static void HelpShift_ShowFAQ()
    {
        HelpShiftHelper.HelpShift_ShowFAQ();
    }

    public static void AdjustGameLevelData(string code)
    {
    }
}
