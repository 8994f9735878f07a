using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Act
{
    /// <summary>
    /// The values announced to the app, read from act.json beside the game.
    /// </summary>
    public static class ActData
    {
        static Dictionary<string, int> values;

        public static int GetInt(string key, int default_value = 0)
        {
            if (values == null)
            {
                values = JsonConvert.DeserializeObject<Dictionary<string, int>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "act.json")));
            }
            int value;
            return values.TryGetValue(key, out value) ? value : default_value;
        }
    }
}
