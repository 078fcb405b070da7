// Stands in for Unity's Debug, JsonUtility (public fields through System.Text.Json) and script attributes.
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	public class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions sOptions = new JsonSerializerOptions
		{
			IncludeFields = true,
			NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals,
			TypeInfoResolver = new DefaultJsonTypeInfoResolver
			{
				Modifiers =
				{
					ti =>
					{
						// Dictionaries and other non-object contracts skip this filter, so they
						// serialize here, unlike Unity's JsonUtility, which leaves them out.
						if (ti.Kind != JsonTypeInfoKind.Object) return;
						for (int i = ti.Properties.Count - 1; i >= 0; i--)
							if (!(ti.Properties[i].AttributeProvider is FieldInfo f) || f.IsDefined(typeof(NonSerializedAttribute))) ti.Properties.RemoveAt(i);
					}
				}
			}
		};

		public static string ToJson(object obj) { return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), sOptions); }
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, sOptions); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
