// The start: does the engine's part for the game's scripts.
public static class Host
{
	public static void Main(string[] args)
	{
	}
}
