using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine, in the menu the example starts in.</summary>
public abstract class Play
{
	protected Play()
	{
		Engine.Reset();
		Game.Start();
	}

	protected static string Do(string command) { return Game.Do(command); }

	/// <summary>Into the race as a player gets there: play, then the first level.</summary>
	protected static void Race()
	{
		Do("tap PlayButton");
		Do("tap Level1Button");
	}

	protected static GameObject Obj(string name) { return Engine.objects.Find(g => g.name == name); }

	protected static T Get<T>(string name) where T : Component { return Obj(name).GetComponent<T>(); }

	protected static Vector3 At(string name) { return Obj(name).transform.position; }
}
