/*
 * An exception that carries only a message, with no inner exception.
 */
using System;

namespace CydaNix.Security.Configuration.Exceptions
{
	public class ConfigStoreReadException : Exception
	{
		public ConfigStoreReadException(string message) : base(message)
		{
		}
	}
}
