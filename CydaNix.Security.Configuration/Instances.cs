namespace CydaNix.Security.Configuration
{
	/// <summary>
	/// The settings store shared by the whole program. The host calls ReadSettings on it at its
	/// start; the providers read it when they are created.
	/// </summary>
	public class Instances
	{
		public static readonly ConfigDataStore ConfigDataStore = new ConfigDataStore();
	}
}
