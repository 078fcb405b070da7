// The shared test base: every test starts from an empty world (no objects, singletons or saves).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class TestBase
{
	static readonly Type[] GameTypes = typeof(GameInterface).Assembly.GetTypes();

	protected TestBase()
	{
		Host.Reset();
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
}
