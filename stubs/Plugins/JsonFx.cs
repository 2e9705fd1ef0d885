// Stand-in for the JsonFx plug-in: the game only imports the namespace JsonFx.Json and calls none of its members.
namespace JsonFx.Json
{
	internal static class JsonFxNamespace { }
}
