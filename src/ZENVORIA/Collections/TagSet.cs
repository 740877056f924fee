using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using BattleTech.Serialization;

namespace ZENVORIA.Collections
{
	/// <summary>
	/// Encapsulates a list of string tags.
	/// In principal a tag set is a semi-set since the same tag may appear more than once.
	/// <para>
	/// NOTE: Tag sets are meant to be smallish collections of tags. There is no guarantee on performance
	/// for tag sets sizes greater than some number (say 100). 
	/// </para>
	/// </summary>
	[Serializable]
	[SerializableContract("TagSet")]
	public class TagSet : IEnumerable<string>, Util.IJsonTemplated, Util.ISaveable
	{
		#region Public Members
		///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
		public TagSet()
		{
			// Methods throughout treat a null items array as an empty set. Every change replaces
			// the array rather than writing into the old one.
			items = new string[0];
			hash = 0;
		}
		
		public TagSet(string tagFile) : this()
		{
			tagSetSourceFile = tagFile;
		}
		
		/// <summary>
		/// Copy constructor copies all the inner tags and also the tagFile (if present)
		/// </summary>
		public TagSet(TagSet tagSet)
			: this(tagSet != null ? tagSet.ToArray() : new string[0])
		{
			// The base call uses the params constructor, so the copy gets its own array and has
			// empty entries dropped. Only the source file is left to copy here.
			if (tagSet != null)
				this.tagSetSourceFile = tagSet.tagSetSourceFile;
		}
		
		public TagSet(params string[] items)
		{
			this.items = new string[0];
			hash = 0;
			AddRange(items);
		}
		
		public TagSet(IEnumerable<string> elems)
		{
			items = new string[0];
			hash = 0;
			TagSet ts = elems as TagSet;
			if (ts != null)
			{
				// Shares the source's array instead of copying it. Mutations here always assign a
				// new array, so the two sets part ways on the first change.
				this.items = ts.items;
				this.hash = ts.hash;
				if(this.items!=null)
					set = new HashSet<string>(this.items, StringComparer.OrdinalIgnoreCase);
			}
			else
				AddRange(elems);
		}

		public string GetTagSetSourceFile()
		{
			return this.tagSetSourceFile;
		}
		
		public void SetTagSetSourceFile(string newTagSetSourceFile)
		{
			this.tagSetSourceFile = newTagSetSourceFile;
		}
		
		public bool IsEmpty
		{
			get { return items == null || items.Length == 0; }
		}
		
		public int Count
		{
			get { return items != null ? items.Length : 0; }
		}
		
		public void Clear()
		{
			items = new string[0];
			set.Clear();
			hash = 0;
		}

		/// <summary>
		/// A null argument throws, while null or empty entries inside it are skipped. Returns true
		/// only if at least one new tag was appended.
		/// </summary>
		public bool AddRange(IEnumerable<string> itemsToAdd)
		{
			if (itemsToAdd == null)
				throw new ArgumentNullException("itemsToAdd");
			return AddRange(itemsToAdd, true);
		}

		/// <summary>
		/// Duplicates are checked against both the lookup set and the list being built, so a repeat
		/// within itemsToAdd is added once. Tags keep their order of first appearance.
		/// </summary>
		private bool AddRange(IEnumerable<string> itemsToAdd, bool ignoreEmpties)
		{
			if (itemsToAdd == null && ignoreEmpties)
				return false;

			UpdateSet();
			var arr = new List<string>(Count + 32);
			if (this.items != null)
				arr.AddRange(this.items);

			bool changed = false;
			foreach( var item in itemsToAdd )
			{
				if ( String.IsNullOrEmpty( item ) )
				{
					if (!ignoreEmpties)
						throw new ArgumentException("cannot add any null or empty elements", "itemsToAdd");
				}
				else if ( !set.Contains( item ) && arr.IndexOf( item ) < 0 )
				{
					arr.Add( item );
					set.Add( item );
					changed = true;
				}
			}
			
			if (arr.Count > 0)
				items = arr.ToArray();
			else
				items = new string[0];
			
			// Recomputed even when nothing changed. Equals compares this cached hash first, so it
			// must always match the current array.
			UpdateHashCode();
			
			return changed;
		}
		
		public bool Contains(string value)
		{
			if ( items == null || items.Length == 0 )
				return false;
			UpdateSet();
			return set.Contains(value);
		}

		/// <summary>
		/// A null or empty otherSet counts as contained. Matching uses an ordinal case-insensitive
		/// scan that ignores the lookup set, costing this count times the other's count.
		/// </summary>
		public bool ContainsAll(TagSet otherSet)
		{
			if ( otherSet == null || otherSet.items == null || otherSet.Count == 0 )
				return true;

			// empty set can only be contained by an empty set
			if ( items == null )
				return false;

			UpdateSet();
			for (int i = 0; i < otherSet.items.Length; i++)
			{
				bool found = false;
				for (int j = 0; j < items.Length; j++)
				{
					if (items[j].Equals(otherSet.items[i], StringComparison.OrdinalIgnoreCase))
					{
						found = true;
						break;
					}
				}
				if (!found)
					return false;
			}
			return true;
		}

		/// <summary>
		/// otherSetEmptyReturnValue decides the result for a null or empty otherSet. An empty own
		/// array with a non-empty other yields false.
		/// </summary>
		public bool ContainsAny(TagSet otherSet, bool otherSetEmptyReturnValue = true)
		{
			if ( otherSet == null || otherSet.items == null || otherSet.items.Length == 0 )
				return otherSetEmptyReturnValue;
			if ( items == null )
				return false;

			UpdateSet();

			HashSet<string> containingSet = set;
			string[] strs = otherSet.items;

			// Probes the shorter array against the longer side's set. For example, 2 tags against
			// a set of 50 costs 2 lookups instead of 50.
			if ( items.Length < strs.Length )
			{
				// do reversed iteration to keep it quick
				otherSet.UpdateSet();
				containingSet = otherSet.set;
				strs = items;
			}

			for (int i = 0; i < strs.Length; i++)
			{
				if ( containingSet.Contains(strs[i]) )
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// A tag is removed only if the set holds it and Array.IndexOf finds it with the same
		/// casing. The array is then rebuilt from the set, so the remaining tags follow the set's
		/// enumeration order, and Equals and the hash depend on that order.
		/// </summary>
		public bool RemoveRange(IEnumerable<string> itemsToRemove)
		{
			if (itemsToRemove == null)
				throw new ArgumentNullException("itemsToRemove");
			
			if ( items == null )
				return false;
			
			UpdateSet();
			
			int oldCount = set.Count;
			foreach( var item in itemsToRemove )
			{
				if ( set.Contains(item) && Array.IndexOf(items, item) >= 0 )
					set.Remove(item);
			}
			
			if ( set.Count == oldCount )
				return false; // Changed nothing.
			
			items = new string[set.Count];
			set.CopyTo(items);
			UpdateHashCode();
			return true;
		}
		
		public bool Remove(string value)
		{
			if ( items == null )
				return false;
			
			UpdateSet();
			
			if ( !set.Contains(value) )
				return false;
			
			// This is correct since success of removing from the set means that the list
			// contains the value.
			int index = Array.IndexOf(items,value);
			
			// If index fails then there is an internal consistency problem
			// between the HashSet and the items array.
			if (index < 0)
				return false;
			else if ( items.Length == 1 )
				Clear(); // this will also clear items (since items.Length == set.Count)
			else
			{
				// Copies around index. With 4 items and index 1, element 0 stays at 0 and elements
				// 2..3 move to 1..2.
				var arr = new string[items.Length-1];
				// adjust the array
				Array.Copy(items, 0, arr, 0, index);
				Array.Copy(items, index+1, arr, index, items.Length-index-1);
				items = arr;
				set.Remove(value);
			}
			
			UpdateHashCode();
			return true;
		}
		
		/// <summary>
		/// Throws on null or empty. The duplicate check is an exact Array.IndexOf match that
		/// returns false without changing anything.
		/// </summary>
		public bool Add(string value)
		{
			if ( string.IsNullOrEmpty(value) )
				throw new ArgumentException("value may not be null or empty", "value");
			
			UpdateSet();
			
			if ( items == null )
			{
				items = new string[] { value };
			}
			else
			{
				int index = Array.IndexOf(items, value);
				// item already exists.
				if ( index >= 0 )
					return false;
				
				// index now represents the new length of the array
				index = items.Length; 
				var arr = new string[items.Length+1];
				Array.Copy(items, 0, arr, 0, items.Length);
				arr[index] = value;									
				items = arr;
			}			
			set.Add(value);
			UpdateHashCode();
			return true;
		}

		/// <summary>
		/// Ordered polynomial hash starting at 1. For items [x, y] it is 31*(31 + h(x)) + h(y). An
		/// empty array hashes to 1, a null one to 0, and the string hash is case-sensitive.
		/// </summary>
		void UpdateHashCode()
		{
			if (this.items == null)
				this.hash = 0;
			else
			{
				this.hash = 1;
				var arr = this.items;
				for (int i = 0; i < arr.Length; i++)
				{
					string value = arr[i];
					this.hash = 31 * this.hash + (value == null ? 0 : value.GetHashCode());
				}
			}
		}
		
		/// <summary>
		/// A stored 0 is taken as not yet computed and forces a recompute from the current array.
		/// </summary>
		public override int GetHashCode()
		{
			if ( this.hash == 0 && this.items != null )
				UpdateHashCode();
			return hash;
		}

		public override string ToString()
		{
			if ( items == null )
				return string.Empty;

			var sb = new StringBuilder();
			for( int i=0; i < items.Length; ++i )
			{
				if ( i > 0 ) sb.Append(", ");
				sb.Append(items[i]);
			}

			return sb.ToString();
		}

		public override bool Equals(object obj)
		{
			TagSet other = obj as TagSet;
			if (other == null)
				return false;

			// The hash compare is a quick reject before the element walk. Elements are compared in
			// order and case-sensitively, so the same tags in a different order are not equal.
			if (!GetHashCode().Equals(other.GetHashCode()))
				return false;

			if (this == obj)
				return true;

			// Items being null is de-facto empty
			if ( items == null && other.items == null )
				return true;

			if ( items.Length != other.items.Length )
				return false;
				
			for (int i=0; i < items.Length; ++i)
			{
				if (!items[i].Equals(other.items[i]))
					return false;
			}

			return true;
		}

		public string this[ int index ]
		{
			get
			{
				if ( items == null || index < 0 || index >= items.Length )
					throw new IndexOutOfRangeException("index out of range");
				return items[index];
			}
		}

		/// <summary>
		/// Returns a copy, so writing into the result never changes this set.
		/// </summary>
		public string[] ToArray()
		{
			if (items == null)
				return new string[0];
			string[] copy = new string[items.Length];
			Array.Copy(items, copy, items.Length);
			return copy;
		}
		#endregion
		
		#region Private Members
		///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
		static readonly string[] EmptySet = new string[0];

		/// <summary>
		/// Splits on runs of whitespace, commas and semicolons. For example, "a, b;;c" gives a, b
		/// and c. A leading separator yields an empty first piece.
		/// </summary>
		static readonly Regex TagSeparatorPattern = new Regex("[\\s,;]+");
			
		[SerializeField]
		[fastJSON.JsonSerialized]
		[SerializableMember(SerializationTarget.All)]
		private string[] items = new string[0];
		/// <summary>
		/// Cached result of UpdateHashCode, refreshed after every change to items.
		/// </summary>
		private int hash;

		void UpdateSet()
		{
			// if the count matches, no need for an update.
			// NOTE: This is an optimization that "assumes" all modifications to the underlying
			// array will mean that the count will change. Since the count is basically the array
			// length, this is a valid assumption, but if some crazy magic happens where the
			// array length stays the same while changing elements or order, then this won't check
			// will lead to incorrect behavior. This is a performance check for common enumerative routines
			// like contains, so we'll do it until something breaks.
			int count = items == null ? 0 : items.Length;
			if (set != null && set.Count == count)
				return;

			if (set != null && count == 0)
			{
				set.Clear();
				return;
			}
				
			// Only a rebuild here installs the case-insensitive comparer. The field's initial set
			// uses the default comparer and is kept as long as its count keeps matching.
			set = new HashSet<string>( items, StringComparer.OrdinalIgnoreCase );
		}

		[NonSerialized]
		private HashSet<string> set = new HashSet<string>();

		/// <summary>
		/// Returns null for null input. String.Replace swaps every occurrence of originalTagPrefix,
		/// not only a leading one, and Add throws if a result is empty.
		/// </summary>
		public static TagSet UpdateTagSet( TagSet originalTagSet, string originalTagPrefix, string newTagPrefix ) {
			if ( originalTagSet != null ) {
				TagSet newTS = new TagSet();
				
				foreach( var item in originalTagSet ) {
					newTS.Add( item.Replace( originalTagPrefix, newTagPrefix ) );
				}
				
				return newTS;
			} else {
				return null;
			}
		}

		/// <summary>
		/// The file that defines the set of valid tags for this list 
		/// </summary>
		[HideInInspector]
		[fastJSON.JsonIgnore]
		public int tagSetSourceFileIndex = -1;

		[SerializeField]
		[fastJSON.JsonSerialized]
		[SerializableMember(SerializationTarget.All)]
		private string tagSetSourceFile = "";

		/// <summary>
		/// Requires a source file and at least one tag. The reference list is loaded from a Unity
		/// Resources path as this type's JSON, and all unknown tags are reported in one message.
		/// </summary>
		public bool Validate()
		{
			if (String.IsNullOrEmpty(tagSetSourceFile))
			{
				LogValidationFailed("No validation source file specified");
				return false;
			}

			if (items == null || items.Length == 0)
			{
				LogValidationFailed("Empty");
				return false;
			}

			var tagSetTemplate = new TagSet();
			var tagSetJson = (Resources.Load(tagSetSourceFile) as TextAsset).text;
			tagSetTemplate.FromJSON(tagSetJson);

			List<string> unknowns = null;
			for (int i = 0; i < items.Length; i++)
			{
				if (!tagSetTemplate.Contains(items[i]))
				{
					if (unknowns == null)
						unknowns = new List<string>();
					unknowns.Add(items[i]);
				}
			}

			if (unknowns != null)
			{
				LogValidationFailed(string.Format("The following items were not present in the provided source ({0})\n{1}", tagSetSourceFile, String.Join("\n", unknowns.ToArray())));
				return false;
			}
				
			return true;
		}

		void LogValidationFailed(string reason)
		{
			Debug.LogError(string.Format("TagSet validation failed: {0}", reason));
		}

		#endregion

		#region Interfaces 
		///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
		public IEnumerator<string> GetEnumerator()
		{
			if (items == null)
				return ((IEnumerable<string>)EmptySet).GetEnumerator();
			return ((IEnumerable<string>)items).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			if (items == null)
				return ((IEnumerable<string>)EmptySet).GetEnumerator();
			return ((IEnumerable<string>)items).GetEnumerator();
		}		

		public void ExceptWith(IEnumerable<string> other)
		{
			if (other == null)
				throw new ArgumentNullException("other");
		    
			foreach (string elem in other)
				Remove(elem);
		}
		
		public void IntersectWith(IEnumerable<string> other)
		{
			if (other == null)
				throw new ArgumentNullException("other");

			// Keeps the tags from other that this set contains, in other's order. Repeats in other
			// collapse to one when the contents are replaced.
			var l = new List<string>(System.Math.Max(10, items == null ? 0 : items.Length));
			foreach (var tag in other)
			{
				if (this.Contains(tag))
					l.Add(tag);
			}

			Clear();
			AddRange(l);
		}
		
		public bool Overlaps(IEnumerable<string> other)
		{
			if (other == null)
				throw new ArgumentNullException("other");
			
			// For a TagSet, walks its array directly instead of going through an enumerator.
			TagSet otherSet = other as TagSet;
			if (otherSet != null)
			{
				var count = otherSet.Count;
				var items = otherSet.items;
				for (int i = 0; i < count; i++)
				{
					if (this.Contains(items[i]))
						return true;
				}
				return false;
			}
			
			foreach (string elem in other)
			{
				if (this.Contains(elem))
					return true;
			}
			return false;
		}
		
		public bool SetEquals(IEnumerable<string> other)
		{
			if (other == null)
				throw new ArgumentNullException("other");

			// A TagSet goes through Equals, which is ordered and case-sensitive. Any other
			// sequence is compared by membership plus count, so ["b", "a"] matches a set holding a
			// and b.
			var otherSet = other as TagSet;
			if (otherSet != null)
				return this.Equals(otherSet);

			int count = 0;
			foreach (string ele in other)
			{
				count++;
				if (!this.Contains(ele))
					return false;
			}
			// Make sure there are no duplicates.
			if (count != this.Count)
				return false;
			
			return true;
		}
		
		public void SymmetricExceptWith(IEnumerable<string> other)
		{
			if (other == null)
				throw new ArgumentNullException("other");
			
			// Toggles per element, so a tag listed twice ends where it started: ["x", "x"] removes
			// x and then re-adds it. Add throws on an empty element.
			foreach (string elem in other)
			{
				if (this.Contains(elem))
					this.Remove(elem);
				else
					this.Add(elem);
			}
		}
			
		public void UnionWith(IEnumerable<string> other)
		{
			if (other == null)
				throw new ArgumentNullException("other");
			
			AddRange(other);
		}
		#endregion
		
		#region Save/Load
		///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////

		public int Size()
		{
			// Must match Save: one int for the count plus each string's stored size.
			var size = Util.Serialization.STORAGE_SPACE_INT;
			if(items!=null)
				for( int i=0; i < items.Length; ++i )
					size += Util.Serialization.StorageSpaceString(items[i]);
			return size;
		}
		
		public bool ShouldSave()
		{
			return true;
		}
		
		public void Save(Util.SerializationStream stream)
		{
			// The layout is the count followed by each tag in order, and Load reads it back the
			// same way. A null array saves as count 0.
			stream.PutInt(items == null ? 0 : items.Length);
			if(items!=null)
				for( int i=0; i < items.Length; ++i )
					stream.PutString(items[i]);
		}
		
		public void Load(Util.SerializationStream stream)
		{
			int count = stream.GetInt();
			items = new string[count];
			for (int i = 0; i < count; i++)
			{
				items[i] = stream.GetString();
			}
			// The lookup set is not serialized, so it is rebuilt for the loaded array.
			UpdateSet();
		}

		public void LoadComplete()
		{
		}
		
		#endregion
		
		#region Templating and JSON Serialization
		
		public string ToJSON()
		{
			return Util.JSONSerializationUtility.ToJSON(this);
		}
		
		// NOTE: This is really ugly.  If we are not using the set, then we shouldn't be creating one!
		public void FromJSON(string json)
		{
			Util.JSONSerializationUtility.FromJSON(this, json);
			// The lookup set is not part of the JSON, so it is rebuilt after the fields are
			// filled.
			UpdateSet();
		}
		
		// Uses FastJSON inspection of the object to generate a suitable skeleton for JSON serialization.
		public string GenerateJSONTemplate()
		{
			return Util.JSONSerializationUtility.ToJSON(new TagSet());
		}
		
		#endregion				

		public static TagSet Parse(string tags)
		{
			if (string.IsNullOrEmpty(tags))
			{
				return new TagSet();
			}
			var tagSet = new TagSet();

			tagSet.AddRange(TagSeparatorPattern.Split(tags), true);	

			return tagSet;
		}

		/// <summary>
		/// Callback for the serializer, after deserialization has completed. 
		/// Is expected to restore identical behavior to post-construction.
		/// </summary>
		[PostDeserialization]
		private void PostDeserialization()
		{
			UpdateSet();
		}
	}
}
