using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time, each on a fresh engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>Base of the tests that run the program: a fresh engine, saved data in a new folder, the release settings.</summary>
	public abstract class GameTest : IDisposable
	{
		protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));

		protected GameTest()
		{
			Engine.Reset();
			Application.persistentDataPath = dataPath;
			BuildConfiguration.Instance = null;
		}

		/// <summary>Starts the program as the host does.</summary>
		protected void Start(bool development = false)
		{
			if (development)
				BuildConfiguration.Instance = BuildConfiguration.FromJson(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Development.json")));
			Program.Start();
		}

		public void Dispose()
		{
			Engine.Reset();
			if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
		}
	}
}
