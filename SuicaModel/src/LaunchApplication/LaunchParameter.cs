/*
 * Turns a launch query string into a key/value dictionary. It returns null, instead of an empty
 * parameter, when the input is empty, when it yields no pairs, or when parsing throws.
 */
using System;
using System.Collections.Generic;
using Suica.Debug.Utility;
using Suica.Model.Utils;

namespace Suica.Model.LaunchApplication
{
    public class LaunchParameter
    {
        /// <summary>
        /// Starts out empty. Only the constructors and CreateFrom replace it.
        /// </summary>
        public Dictionary<string, string> KeyValue { get; private set; } = new Dictionary<string, string>();

        public LaunchParameter()
        {
        }

        /// <summary>
        /// Stores the caller's dictionary itself, which may be null.
        /// </summary>
        public LaunchParameter(Dictionary<string,string> keyValue)
        {
            KeyValue = keyValue;
        }

        // クエリ文字列から生成
        public static LaunchParameter CreateFrom(string queryString)
        {
            if (string.IsNullOrEmpty(queryString))
                return null;

            try
            {
                var parsedQueryString = TextUtil.ParseQueryString(queryString);

                Dictionary<string, string> keyValue = new Dictionary<string, string>();

                foreach (var pair in parsedQueryString)
                {
                    var key = pair.Key;
                    var value = pair.Value;

                    // If the parsed pairs repeat a key, Add throws ArgumentException, and the
                    // catch makes the whole result null.
                    keyValue.Add(key, value);
                }

                if(keyValue.Count > 0)
                {
                    return new LaunchParameter { KeyValue = keyValue };
                }
                else
                {
                    return null;
                }
            }
            catch(Exception ex)
            {
                Logger.Error(ex, "例外がスローされました。");
                return null;
            }
        }
    }
}
