// Imports that the scripts name and nothing uses.
namespace JsonFx.Json { }
namespace Ulti { }
namespace tk2dRuntime.TileMap { }
namespace UnityEngine.UI { }
