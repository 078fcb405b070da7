// Stands in for JsonFx: only the JsonFx.Json namespace is imported; nothing in it is called.
namespace JsonFx.Json
{
	internal class JsonReader { }
}
