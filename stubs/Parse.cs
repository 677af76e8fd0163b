// Stand-in for the Parse SDK's remote config (a config server, not on these machines): its values are
// the ones the host was given on its command line, none by default.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseConfig
	{
		/// <summary>Not Parse's: what the host hands this stand-in, as key=value pairs.</summary>
		public static Dictionary<string, string> values = new Dictionary<string, string>();
		Dictionary<string, string> fetched;

		public static Task<ParseConfig> GetAsync()
		{
			return Task.FromResult(new ParseConfig { fetched = new Dictionary<string, string>(values) });
		}

		public bool TryGetValue<T>(string key, out T result)
		{
			string value;
			result = default(T);
			if (!fetched.TryGetValue(key, out value)) return false;
			result = (T)Convert.ChangeType(value, typeof(T));
			return true;
		}
	}
}
