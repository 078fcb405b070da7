// The game's config table: dataMap holds the rows of T's fileName (XML) keyed by id.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// Each closed type T has its own dataMap, which Load fills when ConfigDataT&lt;T&gt; is first
/// used; a T without a public static fileName gets an empty map.
/// </summary>
public class ConfigDataT<T> where T : new()
{
	public static Dictionary<int, T> dataMap = Load();

	// Each row's attributes set T's same-named public properties or fields; a missing file loads empty.
	static Dictionary<int, T> Load()
	{
		Dictionary<int, T> map = new Dictionary<int, T>();
		FieldInfo file = typeof(T).GetField("fileName", BindingFlags.Public | BindingFlags.Static);
		string path = file == null ? null : (string)file.GetValue(null);
		TextAsset text = path == null ? null : Resources.Load<TextAsset>(path);
		if (text == null)
			return map;
		foreach (XElement row in XDocument.Parse(text.text).Root.Elements())
		{
			T data = new T();
			SetRow(data, row);
			// Rows are keyed by their id attribute: a row without one throws, and a repeated id
			// keeps the last row.
			map[int.Parse(row.Attribute("id").Value)] = data;
		}
		return map;
	}

	// A one-row file (DLGameGlobalData, loaded by GameInterface): its row sets data's members.
	public static void LoadRow(T data, string path)
	{
		// Only the root's first element named row is read.
		SetRow(data, XDocument.Parse(Resources.Load<TextAsset>(path).text).Root.Element("row"));
	}

	static void SetRow(T data, XElement row)
	{
		foreach (XAttribute attr in row.Attributes())
		{
			PropertyInfo prop = typeof(T).GetProperty(attr.Name.LocalName);
			FieldInfo field = typeof(T).GetField(attr.Name.LocalName);
			// A writable property wins over a field of the same name, and attributes that match
			// neither are ignored.
			if (prop != null && prop.CanWrite)
				prop.SetValue(data, Parse(attr.Value, prop.PropertyType));
			else if (field != null)
				field.SetValue(data, Parse(attr.Value, field.FieldType));
		}
	}

	// Lists are "a,b", dictionaries "k:v,k:v".
	static object Parse(string value, Type type)
	{
		if (type == typeof(string))
			return value;
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
		{
			IList list = (IList)Activator.CreateInstance(type);
			// Empty entries are dropped and items are trimmed: "1, 2," gives a list of 1 and 2,
			// and an empty value gives an empty list.
			foreach (string item in value.Split(',', StringSplitOptions.RemoveEmptyEntries))
				list.Add(Parse(item.Trim(), type.GetGenericArguments()[0]));
			return list;
		}
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
		{
			IDictionary dict = (IDictionary)Activator.CreateInstance(type);
			Type[] args = type.GetGenericArguments();
			foreach (string item in value.Split(',', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] pair = item.Split(':');
				dict[Parse(pair[0].Trim(), args[0])] = Parse(pair[1].Trim(), args[1]);
			}
			return dict;
		}
		// Collections are handled above, so this line only gives empty scalars their default: the
		// value type's default, or null otherwise.
		if (value == "")
			return type.IsValueType ? Activator.CreateInstance(type) : null;
		if (type == typeof(bool))
			return value == "1" || value.ToLower() == "true";
		if (type.IsEnum)
			return Enum.Parse(type, value);
		// Parses with the invariant culture, so "1.5" reads as 1.5 whatever the device's locale.
		return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}
}
