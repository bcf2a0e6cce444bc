/*
 * A dictionary that carries a description and a log. Its Add and indexer hide the base members: on
 * a duplicate or missing key they write the message and every entry to the log, then throw
 * ProjectCreationException.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace CBMSIT.ProjectCreation
{
	public class LookupTable<TKey, TValue> : Dictionary<TKey, TValue>
	{
		Log Log;
		string Description;
		public LookupTable(string Description, Log Log)
		{
			this.Log = Log;
			this.Description = Description;
		}

		/// <summary>
		/// The given comparer decides key equality, including for the checks in Add and the
		/// indexer.
		/// </summary>
		public LookupTable(string Description, IEqualityComparer<TKey> Comparer, Log Log)
			: base(Comparer)
		{
			this.Log = Log;
			this.Description = Description;
		}

		/// <summary>
		/// Collection values are listed item by item.
		/// </summary>
		public string DumpKeyValuePairs()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<TKey, TValue> pair in this)
			{
				sb.Append("\tKey: " + pair.Key + " ");

				// Strings are enumerable as characters, so they are excluded here and printed
				// whole.
				if (pair.Value is IEnumerable && !(pair.Value is string))
				{
					// Recording the length lets the trailing ", " be cut only when at least one
					// value was written; a list holding 1 and 2 gives "Values: 1, Values: 2".
					int length = sb.Length;
					foreach (object obj in (IEnumerable)pair.Value)
					{
						sb.Append("Values: " + obj + ", ");
					}
					if (sb.Length > length)
					{
						sb.Remove(sb.Length - 2, 2);
					}
				}
				else
				{
					sb.Append("Value: " + pair.Value);
				}
				sb.AppendLine();
			}
			return sb.ToString();
		}

		/// <summary>
		/// Because this hides the base member rather than overriding it, the check runs only
		/// through a LookupTable reference.
		/// </summary>
		new public void Add(TKey Key, TValue Value)
		{
			if (!this.ContainsKey(Key))
			{
				base.Add(Key, Value);
			}
			else
			{
				string message = "Key (" + Key + ") is already present in \"" + this.Description + "\"";
				this.Log.WriteLine(message);
				this.Log.WriteLine("Contents of Lookup table:");
				this.Log.WriteLine(this.DumpKeyValuePairs());
				throw new ProjectCreationException(message);
			}
		}

		new public TValue this[TKey Key]
		{
			get
			{
				if (this.ContainsKey(Key))
				{
					return base[Key];
				}
				else
				{
					string message = "Key (" + Key + ") is missing from \"" + this.Description + "\"";
					this.Log.WriteLine(message);
					this.Log.WriteLine("Contents of Lookup table:");
					this.Log.WriteLine(this.DumpKeyValuePairs());
					throw new ProjectCreationException(message);
				}
			}
		}
	}
}
