/*
 * Declares an empty class tt whose only member is a public parameterless constructor.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class tt {
		public tt () {}
	}
}
