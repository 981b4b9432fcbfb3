// Replacement backend: its data, in memory, seeded from seed.json.
using System.Text.Json.Nodes;

namespace MeltaVo.Server
{
    public partial class Store
    {
        public JsonObject Data { get; private set; } = new JsonObject();

        public static Store Load(string path)
        {
            var store = new Store();
            if (File.Exists(path))
            {
                store.Data = JsonNode.Parse(File.ReadAllText(path)).AsObject();
            }
            return store;
        }
    }
}
