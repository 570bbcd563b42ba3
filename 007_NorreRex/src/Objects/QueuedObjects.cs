/*
 * A list of queued objects tagged with two BiomeType values, DictionaryType and ChildType.
 */
using System;
using System.Collections.Generic;

namespace NorreRex.Objects
{
	[Serializable]
	public sealed class QueuedObjects : List<QueuedObject>
	{
		public QueuedObjects ()
		{
		}

		public BiomeType DictionaryType { get; set; }

		public BiomeType ChildType { get; set; }
	}
}
