/*
 * Launches the stub news API as a `dotnet` child process and blocks until it accepts TCP
 * connections. The assembly path comes from the test assembly's "NewsApi" metadata. The given text
 * is written to a temp file passed as `--data`. `Dispose` must follow construction to end the
 * process tree and remove that file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace NoticiasRD.Tests
{
	// The real stubs/NewsApi, started on a free loopback port with a data file of the test's own.
	public class NewsApiServer : IDisposable
	{
		/// <summary>
		/// `Single` throws unless exactly one "NewsApi" metadata entry exists.
		/// </summary>
		static readonly string dll = typeof(NewsApiServer).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == "NewsApi").Value;
		readonly Process process;

		public NewsApiServer(string data, int port = 0)
		{
			Port = port == 0 ? FreePort() : port;
			DataFile = Path.GetTempFileName();
			File.WriteAllText(DataFile, data);
			process = Process.Start(new ProcessStartInfo("dotnet") { ArgumentList = { dll, "--urls", Url, "--data", DataFile }, RedirectStandardOutput = true });
			var deadline = DateTime.UtcNow.AddSeconds(30);
			while (true)
			{
				// A successful connect returns from the constructor; once 30 seconds pass or the
				// process exits, the filter fails and the SocketException escapes.
				try
				{
					using (new TcpClient("127.0.0.1", Port))
						return;
				}
				catch (SocketException) when (DateTime.UtcNow < deadline && !process.HasExited)
				{
					Thread.Sleep(100);
				}
			}
		}

		public int Port { get; }
		public string DataFile { get; }
		public string Url => $"http://127.0.0.1:{Port}/";

		public static int FreePort()
		{
			// Port 0 lets the OS choose; the listener stops so the server can bind that port.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		public void Dispose()
		{
			// `true` kills child processes too, before the data file is deleted.
			process.Kill(true);
			process.WaitForExit();
			File.Delete(DataFile);
		}
	}
}
