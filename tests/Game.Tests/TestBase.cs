// The shared test base: every test starts from an empty world (no objects, singletons or saves).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class TestBase
{
	static readonly Type[] GameTypes = typeof(GameInterface).Assembly.GetTypes();

	protected TestBase()
	{
		Host.Reset();
		Sdk.Channel.TestPaid = false;
		foreach (Type type in GameTypes)
		{
			if (type.ContainsGenericParameters)
				continue;
			ClearSingletons(type);
			foreach (Type generic in new[] { typeof(SingletonNoMono<>), typeof(MonoSingleton<>) })
			{
				Type closed;
				try { closed = generic.MakeGenericType(type); }
				catch (ArgumentException) { continue; }
				ClearSingletons(closed);
			}
		}
		string saves = Path.Combine(Directory.GetCurrentDirectory(), "SaveRes");
		if (Directory.Exists(saves))
			Directory.Delete(saves, true);
		Directory.CreateDirectory(saves);
	}

	// Nulls the static fields that hold an instance of the type (or of its type argument).
	static void ClearSingletons(Type type)
	{
		foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		{
			Type ft = field.FieldType;
			if (field.IsLiteral || field.IsInitOnly || ft == typeof(object) || ft.IsValueType)
				continue;
			if (ft.IsAssignableFrom(type) || type.IsAssignableFrom(ft) || type.GetGenericArguments().Contains(ft))
				field.SetValue(null, null);
		}
	}

	protected PlayerHost Start(string scene)
	{
		return new PlayerHost(scene);
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Host.Frame(0.02f);
	}

	// A player command that must not fail.
	protected static string Run(PlayerHost player, string line)
	{
		string result = player.Run(line);
		Assert.False(result.StartsWith("error"), result);
		return result;
	}

	// Runs the seconds given frame by frame; says whether the sound played in one of those frames.
	protected static bool Heard(PlayerHost player, float seconds, string sound)
	{
		bool heard = false;
		for (int i = (int)Math.Round(seconds / 0.02f); i > 0; i--)
		{
			Run(player, "wait 0.02");
			heard |= Run(player, "screen").Contains("audio " + sound);
		}
		return heard;
	}

	protected static bool On(string path) { GameObject go = Host.Find(path); return go != null && go.activeInHierarchy; }
	protected static string Text(string path) { return Host.Find(path).GetComponent<Text>().text; }
	protected static T Saved<T>() where T : LocalDataBase<T>, new() { T saved = new T(); saved.Load(); return saved; }
}
