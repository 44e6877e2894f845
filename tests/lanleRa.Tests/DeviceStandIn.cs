using System;
using System.Diagnostics;
using System.IO;

namespace lanleRa.Tests
{
	/// <summary>
	/// Starts the instrument stand-in (stubs/evverenPod/start.sh) behind a serial port for a test,
	/// and stops it again
	/// </summary>
	internal sealed class DeviceStandIn : IDisposable
	{
		public readonly string Port;
		readonly string Script;

		public DeviceStandIn(string environment = "")
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			// Walks up from the test binaries' directory, one parent at a time, until a directory
			// holds stubs/evverenPod/start.sh.
			while (!File.Exists(Path.Combine(dir, "stubs", "evverenPod", "start.sh")))
			{
				dir = Path.GetDirectoryName(dir);
			}
			Script = Path.Combine(dir, "stubs", "evverenPod", "start.sh");
			// Caller assignments come first, and bash applies assignments left to right, so
			// EVVERENPOD_TIME_SCALE=0 wins over a duplicate.
			Port = Run(environment + " EVVERENPOD_TIME_SCALE=0 bash '" + Script + "'").Split('\n')[0].Trim();
		}

		static string Run(string command)
		{
			ProcessStartInfo psi = new ProcessStartInfo("bash", "-c \"" + command.Replace("\"", "\\\"") + "\"")
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
			};
			using (Process p = Process.Start(psi))
			{
				// Output is read to the end before WaitForExit, so a full pipe cannot stall the
				// script; a non-zero exit throws with that output.
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				if (p.ExitCode != 0)
				{
					throw new InvalidOperationException("start.sh failed: " + output);
				}
				return output;
			}
		}

		public void Dispose()
		{
			Run("bash '" + Script + "' stop " + Port);
		}
	}
}
