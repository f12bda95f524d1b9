/// <summary>
/// Holds the server host name as a shared static string, initially localhost.
/// </summary>
public static class DB
{
	public static string SERVER = "localhost";
}
