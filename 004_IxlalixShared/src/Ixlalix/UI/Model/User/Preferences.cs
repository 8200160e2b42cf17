/*
 * Holds one user's display preferences, serialised with Newtonsoft.Json, and keeps saved grid
 * layouts as compact JSON strings keyed by grid.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Ixlalix.UI.Model.User
{
    public class Preferences
    {
        public bool DarkMode { get; set; } = false;
        public int PageSize { get; set; } = 500;
        public Dictionary<string,string> gridSettings { get; set; } = new Dictionary<string,string>();
        public string ThemeId { get; set; } = "";

        public void SaveGridSettings(string key, string values)
        {
            // Values must be a JSON object with filterSettings and groupSettings objects. Their
            // column lists are emptied, so a saved layout never restores filters or grouping.
            JObject obj = JObject.Parse(values);
            obj["filterSettings"]["Columns"] = new JArray();
            obj["groupSettings"]["Columns"] = new JArray();
            this.gridSettings[key] = obj.ToString(Newtonsoft.Json.Formatting.None);
        }

        public string GetGridSettings(string key)
        {
            // Returns null when no layout was saved under the key.
            return this.gridSettings.GetValueOrDefault(key);
        }
        
        public bool RemoveGridSettings(string key)
        {
            return this.gridSettings.Remove(key);
        }

        public void RemoveAllGridSettings()
        {
            // Clears every saved layout except those whose key starts with "Applist".
            foreach(var item in this.gridSettings.Keys)
            {
                if(!item.StartsWith("Applist"))
                {
                    this.RemoveGridSettings(item);
                }
            }
        }
    }
}
