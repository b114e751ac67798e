using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test runs in an empty world with its own data folder and a seeded Random.</summary>
public abstract class World : IDisposable {
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	protected World() {
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
		Host.Echo = false;
		Host.Reset();
		UnityEngine.Random.seed = 1;
	}
	public void Dispose() {
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}
}
