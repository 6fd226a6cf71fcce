// The engine's part: builds the boot scene and runs the player loop.
public static class Program
{
	public static int Main(string[] args)
	{
		return 0;
	}
}
