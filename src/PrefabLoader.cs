using UnityEngine;

/// <summary>
/// Loads the start-up prefabs once and keeps them across levels. Development-only entries load only
/// in a Debug build.
/// </summary>
public class PrefabLoader : MonoBehaviour
{
	public PrefabLoadDetails[] prefabs;

	static PrefabLoader s_instance;

	void Awake()
	{
		// The level that holds the loader can be loaded again; the first loader's prefabs stay.
		if (s_instance) {
			Destroy(gameObject);
			return;
		}
		s_instance = this;
		DontDestroyOnLoad(gameObject);
		bool development = BuildConfiguration.Instance.configuration == BuildConfiguration.Configuration.Debug;
		foreach (PrefabLoadDetails details in prefabs) {
			if (details.IsDevelopmentOnly && !development)
				continue;
			GameObject loaded = Instantiate(details.PrefabToLoad);
			loaded.name = details.PrefabToLoad.name;
			DontDestroyOnLoad(loaded);
		}
	}
}
