using System;
using System.IO;
using Ralvelia.Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ralvelia.Tests
{
	/// <summary>
	/// Starts the game through the host's scene in a fresh directory of its own.
	/// </summary>
	public class Play
	{
		public string dir = Path.Combine(Path.GetTempPath(), "ralvelia-" + Guid.NewGuid().ToString("N"));

		public Scene Start()
		{
			Directory.CreateDirectory(dir);
			return new Scene(dir);
		}
	}
}
