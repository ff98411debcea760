using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace CydaNix.Common
{
	/// <summary>
	/// Finds SQL Servers through the SQL Server Browser service (UDP 1434) and lists the databases of
	/// one of them. The browse request goes to the address in the appSettings key
	/// SQLBrowserAddress, by default the broadcast address.
	/// </summary>
	public class SQLInfoEnumerator
	{
		private const int BROWSER_PORT = 1434;
		private const int REPLY_WAIT = 1000;
		private string _sqlServer;

		public string SQLServer
		{
			get{ return _sqlServer; }
			set{ _sqlServer = value; }
		}

		/// <summary>
		/// Each server that answers within a second: "server" for a default instance,
		/// "server\instance" for a named one.
		/// </summary>
		public string[] EnumerateSQLServers()
		{
			string address = ConfigurationManager.AppSettings["SQLBrowserAddress"];
			if(address == null)
				address = IPAddress.Broadcast.ToString();

			ArrayList servers = new ArrayList();
			using(UdpClient udp = new UdpClient())
			{
				udp.EnableBroadcast = true;
				udp.Client.ReceiveTimeout = REPLY_WAIT;
				// CLNT_BCAST_EX: every instance on the host answers with its details.
				udp.Send(new byte[] { 0x02 }, 1, new IPEndPoint(IPAddress.Parse(address), BROWSER_PORT));
				try
				{
					while(true)
					{
						IPEndPoint sender = null;
						byte[] reply = udp.Receive(ref sender);
						// SVR_RESP: 0x05, a two-byte length, then "key;value;...;;" per instance.
						if(reply.Length < 3 || reply[0] != 0x05)
							continue;
						string text = Encoding.ASCII.GetString(reply, 3, reply.Length - 3);
						foreach(string instance in text.Split(new string[] { ";;" }, StringSplitOptions.RemoveEmptyEntries))
						{
							string[] pairs = instance.Split(';');
							string server = null, name = null;
							for(int i = 0; i + 1 < pairs.Length; i += 2)
							{
								if(pairs[i] == "ServerName") server = pairs[i + 1];
								if(pairs[i] == "InstanceName") name = pairs[i + 1];
							}
							if(server != null && name != null && name != "MSSQLSERVER")
								server += @"\" + name;
							if(server != null && !servers.Contains(server))
								servers.Add(server);
						}
					}
				}
				catch(SocketException)
				{
					// No more answers within the wait.
				}
			}
			return (string[])servers.ToArray(typeof(string));
		}

		/// <summary>
		/// The databases of SQLServer, logging in with Windows (integrated) security; none when the
		/// server cannot be reached.
		/// </summary>
		public string[] EnumerateSQLServersDatabases()
		{
			ArrayList databases = new ArrayList();
			try
			{
				using(SqlConnection connection = new SqlConnection("Data Source=" + _sqlServer + ";Integrated Security=SSPI;"))
				using(SqlCommand cmd = new SqlCommand("sp_databases", connection))
				{
					cmd.CommandType = CommandType.StoredProcedure;
					connection.Open();
					using(SqlDataReader reader = cmd.ExecuteReader())
					{
						while(reader.Read())
							databases.Add(reader["DATABASE_NAME"].ToString());
					}
				}
			}
			catch(SqlException)
			{
			}
			return (string[])databases.ToArray(typeof(string));
		}
	}
}
