/*
 * Holds the "general" string table deserialized from JSON and looks entries up by id, formatting
 * them with string.Format.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Belnono
{
    public class Language
    {
        [JsonProperty(PropertyName = "general")]
        public Dictionary<string, string> General { get; set; }

        /// <summary>
        /// A missing id returns a visible "&lt;language id: … not found!&gt;" marker instead of
        /// null; the arguments must cover every placeholder in the stored text or string.Format
        /// throws.
        /// </summary>
        public string LoadGeneralString(string id, params object[] formatArgs)
        {
            string str = null;

            if (General.ContainsKey(id))
            {
                str = string.Format(General[id], formatArgs);
            }

            return str ?? "<language id: " + id + " not found!>";
        }

        public bool GeneralStringExists (string id)
        {
            return General.ContainsKey(id);
        }

        public static Language LoadStrings(Stream jsonContent)
        {
            using (var streamReader = new StreamReader(jsonContent, Encoding.UTF8))
            {
                var jsonStr = streamReader.ReadToEnd();
                
                // Drops everything before the first '{' so any leading text is skipped; input with
                // no '{' makes Substring throw.
                var str = jsonStr.Substring(jsonStr.IndexOf("{"));

                return JsonConvert.DeserializeObject<Language>(str);
            }
        }
    }
}
