/*
 * Like its read counterpart, it holds only a message and nothing more.
 */
using System;

namespace CydaNix.Security.Configuration.Exceptions
{
	public class ConfigStoreWriteException : Exception
	{
		public ConfigStoreWriteException(string message) : base(message)
		{
		}
	}
}
