using System;
using System.Collections.Generic;
using System.Text;
using ZENVORIA.Text;
using ZENVORIA.Util;
using UnityEngine;

namespace ZENVORIA.Collections
{
	/// <summary>
	/// Weighted tags kept in two parallel arrays, with tags in sorted order so insertion can binary
	/// search and SumTotalProduct can merge-walk. tagIndex caches lookups and is rebuilt while
	/// isDirty is set. neutral, positive and negative split the tags by weight sign.
	/// </summary>
	[Serializable]
	public class TagWeights
	{
		#region Data/Structure
		///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
		[SerializeField]
		private string[] tags;
		
		[SerializeField]
		private int[] weights;
		
		/// <summary>
		/// Not serialized. isDirty starts true, so the first IndexOf builds it.
		/// </summary>
		private Dictionary<string, int> tagIndex;
		private bool isDirty = true;
		
		// sets of tags containing only tags with variously-signed weights
		private TagSet neutral = new TagSet();
		private TagSet positive = new TagSet();
		private TagSet negative = new TagSet();
		#endregion

		#region Constructors
		///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
		
		public TagWeights()
		{
		}
		
		public TagWeights(TagWeights other)
		{
			if (other == null)
				throw new ArgumentNullException("other");

			if (other.Count > 0)
			{
				tags = ArrayUtil.Clone(other.tags);
				weights = ArrayUtil.Clone(other.weights);
				tagIndex = null;	// will be cloned/calculated on demand; this is so 'copying' is a light-weight operation
			}

			// The sign sets are not copied from other. They are built here from the cloned arrays.
			UpdateSets();
		}
		#endregion

		#region Helpers
		///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
		private void ResetTagIndex()
		{
			// Dictionary.Add throws on a repeated tag, so tags must stay unique.
			if(tagIndex==null)
	    		tagIndex = new Dictionary<string, int>( tags.Length);
			tagIndex.Clear();
			for (int i = 0; i < tags.Length; i++)
				tagIndex.Add(tags[i], i);
			isDirty = false;
		}

		protected int IndexOf( string tag)
		{
			if ( tags == null )
				return -1;

			if ( isDirty )
				ResetTagIndex();

			int index;
			if (tagIndex.TryGetValue(tag, out index))
				return index;

			return -1;
		}
		#endregion
		
		#region Accessors
		///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
		public void Clear()
		{
			tags = null;
			weights = null;
			tagIndex = null; // will be dynamically created and/or cloned later when needed for faster queries
			UpdateSets();
		}
		
		public int Count
		{
			get { return tags != null ? tags.Length : 0; }
		}
		
		public bool Contains( string tag )
		{
			return IndexOf(tag) >= 0;
		}
		
		public int this[string tag]
		{
			get { return Get(tag); }
			set { Set(tag, value); }
		}
		
		public string GetTagAndWeight(int index, out int weight)
		{
			if ( index < 0 || tags == null || index >= tags.Length )
				throw new IndexOutOfRangeException();

			weight = weights[index];
			return tags[index];
		}
		
		public string GetTag(int index)
		{
			if ( index < 0 || tags == null || index >= tags.Length )
				throw new IndexOutOfRangeException();
			
			return tags[index];
		}
		
		public int Get(string tag)
		{
			if ( String.IsNullOrEmpty(tag) )
				throw new ArgumentNullException("tag");

			int index = IndexOf(tag);
			if ( index < 0 )
				return 0;

			return weights[index];
		}
		
		public bool Remove(string tag)
		{
			if ( String.IsNullOrEmpty(tag) )
				throw new ArgumentNullException("tag");

			int index = IndexOf(tag);
			if ( index < 0 )
				return false;
			
			// UpdateSets runs before the arrays shrink, so it sees matching counts. Removing from
			// the sign set and from the arrays together keeps the counts matching afterward.
			isDirty = true;
			UpdateSets();
			int oldweight = weights[index];
			GetWeightSet(oldweight).Remove(tag);
			tags = ArrayUtil.RemoveAt(tags, index, true);
			weights = ArrayUtil.RemoveAt(weights, index, true);
				
			return true;
		}
			
		public int Set( string tag, int weight )
		{
			if ( String.IsNullOrEmpty(tag) )
				throw new ArgumentNullException("tag");

			UpdateSets();

			int index = IndexOf(tag);
			if ( index >= 0 )
			{
				int oldweight = weights[index];
				weights[index] = weight;

				// update our inverse sets
				var before = GetWeightSet(oldweight);
				var after = GetWeightSet(weight);
				if (before != after)
				{
					before.Remove(tag);
					after.Add(tag);
				}
			}
			else
			{
				if (tags == null)
				{
					tags = new string[] { tag };
					weights = new int[] { weight };
				}
				else
				{
					// The insertion point comes from the complement: tags [a, c] searching b
					// returns ~1, so b goes to index 1. SumTotalProduct's string.Compare walk
					// relies on this order.
					index = Array.BinarySearch<string>(tags, tag);
					// Since we checked IndexOf next, it should always be negative if the tag is not yet in the
					// tag set... it should only EVER be negative
					index = ~index;

					tags = ArrayUtil.Insert(tags, index, tag);
					weights = ArrayUtil.Insert(weights, index, weight);
				}

				GetWeightSet(weight).Add(tag);
				isDirty = true;
			}

			return weight;
		}
		
		public void Set( string[] tags, int[] weights )
		{
			if ( tags == null )
				throw new ArgumentNullException("tags");
			if ( weights == null )
				throw new ArgumentNullException("weights");
			if ( tags.Length != weights.Length )
				throw new ArgumentException("array lengths must match");
			
			for ( int i = 0; i < tags.Length; i++ )
				Set( tags[i], weights[i] );
		}
		
		public void Set( string[] tags, int weight )
		{			
			if ( tags == null )
				throw new ArgumentNullException("tags");
			
			for ( int i = 0; i < tags.Length; i++ )
				Set( tags[i], weight );
		}
		#endregion
		
		#region Operators
		///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
		public int Add( string tag, int weight )
		{
			if ( String.IsNullOrEmpty(tag) )
				throw new ArgumentNullException("tag");
				
			UpdateSets();

			// An existing weight is accumulated, so 3 plus -5 gives -2 and moves the tag from
			// positive to negative.
			int index = IndexOf(tag);
			if (index >= 0)
			{
				int oldweight = weights[index];
				weights[index] += weight;
				int newweight = weights[index];
				
				// update our inverse sets
				var before = GetWeightSet(oldweight);
				var after = GetWeightSet(newweight);
				if (before != after)
				{
					before.Remove(tag);
					after.Add(tag);
				}
				
				return weights[index];
			}

			// we don't store this index, so need to encode it back to valid form
			index = tags != null ? ~Array.BinarySearch<string>(tags, tag) : 0;
			
			// Insert in the appropriate location to maintain sorted order...
			tags = ArrayUtil.Insert(tags, index, tag);
			weights = ArrayUtil.Insert(weights, index, weight);

			// The sign sets are not updated for a new tag here. The count mismatch makes the next
			// UpdateSets rebuild all three.
			isDirty = true;			
			return weight;
		}
		
		public int Subtract( string tag, int weight )
		{
			return Add( tag, -weight );
		}
		
		public TagWeights Add( TagWeights other )
		{
			if (other == null)
				throw new ArgumentNullException("other");

			var otherTagCount = other.Count;
			for (int i = 0; i < otherTagCount; ++i)
				Add(other.tags[i], other.weights[i]);
			
			return this;
		}
		
		public TagWeights Subtract( TagWeights other )
		{
			if (other == null)
				throw new ArgumentNullException("other");

			var otherTagCount = other.Count;
			for (int i = 0; i < otherTagCount; ++i)
				Subtract(other.tags[i], other.weights[i]);

			return this;
		}
		
		/// <summary>
		/// Tags missing from this set count as 0. For example, this {a:2, b:3} with other {a:4,
		/// c:5} gives 2*4 + 0*5 = 8.
		/// </summary>
		public int SumProduct( TagWeights other )
		{
			if (other == null)
				throw new ArgumentNullException("other");

			var otherTagCount = other.Count;
			int sum = 0;
			for (int i = 0; i < otherTagCount; ++i)
				sum += Get(other.tags[i]) * other.weights[i];

			return sum;
		}
		
		/// <summary>
		/// Sums this set's weights times the combined weight in a and b. All three arrays are
		/// sorted, so aIndex and bIndex only move forward. Example: this {a:2, c:1}, a {a:3}, b
		/// {a:1, c:4} gives 2*(3+1) + 1*4 = 12.
		/// </summary>
		public int SumTotalProduct( TagWeights a, TagWeights b )
		{
			// handle edge cases
			if (tags == null)
				return 0;

			int sum = 0;
			int thisCount = tags.Length;
			int aIndex = 0;
			int bIndex = 0;
			int aCount = a.Count;
			int bCount = b.Count;

			string[] aTags = a.tags;
			string[] bTags = b.tags;
			
			int[] aWeights = a.weights;
			int[] bWeights = b.weights;

			for (int i = 0; i < thisCount; ++i)
			{
				int weight = weights[i];
				if (weight == 0)
					continue;

				string tag = tags[i];
				int otherWeight = 0;
				int match;
				match = -1;

				// step up to the tag that matches or is greater than our own
				for (; aIndex < aCount; aIndex++)
				{
					match = string.Compare(aTags[aIndex], tag);
					if (match >= 0)
						break;
				}
				if (match == 0)
					otherWeight += aWeights[aIndex];

				// repeat for other provided tagweights
				match = -1;
				for (; bIndex < bCount; bIndex++)
				{
					match = String.Compare(bTags[bIndex], tag);
					if (match >= 0)
						break;
				}
				if (match == 0)
					otherWeight += bWeights[bIndex];

				// at this point, the tag weights are each implicitly sorted in alphabetical order
				// so we can take advantage of this to step through in linear time to cover cases where
				// the each set have an overlapping subset of tags


				sum += (weight * otherWeight);
			}
			return sum;
		}
		
		/// <summary>
		/// With a null tag array, any tagSet matches. Otherwise an empty tagSet never matches, and
		/// every positive tag must be present with no negative one. Zero-weight tags are ignored.
		/// </summary>
		public bool MatchesAllPositive( TagSet tagSet )
		{
			if ( tagSet == null )
				throw new ArgumentNullException("tagSet");

			if (tags == null)
				return true;

			if (tagSet.Count == 0)
				return false;
			
			UpdateSets();

			return tagSet.ContainsAll(positive) && (negative.IsEmpty || !tagSet.ContainsAny(negative));
		}

		public bool MatchesAnyPositive(TagSet tagSet)
		{
			if ( tagSet == null )
				throw new ArgumentNullException("tagSet");

			if (tags == null)
				return false;
			if (tagSet.Count == 0)
				return false;

			// With no positive weights, ContainsAny's default return makes this true for any
			// non-empty tagSet.
			UpdateSets();
			return tagSet.ContainsAny(positive);
		}

		public TagSet GetPositiveSet()
		{
			// Returns the live internal set, not a copy, so changes to it affect later matching.
			UpdateSets();
			return positive;
		}
		#endregion

		#region ToString
		///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
		public override string ToString()
		{
			// Weight 1 is omitted: {a:1, b:3} prints "a, b 3".
			var sb = new StringBuilder();

			for( int i=0; i < Count; ++i )
			{
				if ( i > 0 )
					sb.Append(", ");

				sb.Append(Text.StringUtil.CSVSafeString(tags[i]));
				
				int weight = weights[i];
				if ( weight != 1 )
				{
					sb.Append(' ');
					sb.Append(weight);
				}
			}

			return sb.ToString();
		}
		#endregion
		private TagSet GetWeightSet(int weight)
		{
			// skip some range checking, knowing we'll never use the inverse sets outside of tagset boundaries
			if (weight == 0)
				return neutral;

			if (weight > 0)
				return positive;

			return negative;
		}
		
		private void UpdateSets()
		{
			// if the counts match, then we can assume we are still up-to-date
			int count = tags != null ? tags.Length : 0;
			int setcount = neutral.Count+positive.Count+negative.Count;
			// Only total counts are compared. A weight change that moves a tag between signs must
			// update the sets itself, as Set and Add do.
			if (count == setcount)
				return;
			
			// clear them and start fresh, ugly but program isn't data intensive for this outside the 
			// initialization stage it seems
			neutral.Clear();
			positive.Clear();
			negative.Clear();
			
			for (int i = 0; i < count; ++i)
				GetWeightSet(weights[i]).Add(tags[i]);

		}
	}
}
