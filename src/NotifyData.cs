/// <summary>
/// Pairs an event name with its argument array, stored as given.
/// </summary>
public class NotifyData
{
	public NotifyData(string name, object[] param)
	{
		evName = name;
		evParam = param;
	}
	
	public string evName;	
    public object[] evParam;
}
