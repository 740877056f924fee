using System;
using System.Collections.Generic;

/// <summary>
/// This will convert a string to a value and back. This is useful for converting non-constant strings
/// into a smaller sized number to save on network bandwidth. It is up to the implementer to make sure
/// both ends of the network have the same mapping. 
/// </summary>
public class NetStringMapper
{
    private Dictionary<string, ushort> stringToValue;
    private Dictionary<ushort, string> valueToString;
    /// <summary>
    /// Next value handed out by AddString(s). Being a ushort, it wraps to 0 after 65535, so later
    /// strings then reuse earlier values.
    /// </summary>
    private ushort counter = 0;
    public ushort Count
    {
        get { return (ushort) valueToString.Count; }
    }
    public bool IsComplete = false; // Indicate to any readers that the mapper is complete and ready to go.

    public NetStringMapper(int prealloc)
    {
        stringToValue = new Dictionary<string, ushort>(prealloc);
        valueToString = new Dictionary<ushort, string>(prealloc);
    }

    public void AddString(string s)
    {
        AddString(s, this.counter);
        counter++;
    }

    public void AddString(string s, ushort value)
    {
        this.stringToValue[s] = value;
        this.valueToString[value] = s;
    }

    /// <summary>
    /// Returns null for an unmapped value, whereas GetValue throws for an unmapped string.
    /// </summary>
    public string GetString(ushort value)
    {
        string s = null;
        this.valueToString.TryGetValue(value, out s);
        return s;
    }

    public ushort GetValue(string s)
    {
        ushort value = 0;
        if (!this.stringToValue.TryGetValue(s, out value))
        {
            throw new ArgumentException("Unmapped string: " + s);
        }

        return value;
    }

    /// <summary>
    /// Visits only values below counter, in ascending order. Strings added with an explicit value
    /// at or above counter are skipped.
    /// </summary>
    public void ForEach(Action<string, ushort> callback)
    {
        for (ushort i = 0; i < counter; i++)
        {
            string s = GetString(i);
            if (s != null)
            {
                callback.Invoke(s , i);
            }
        }
    }

    public void Clear()
    {
        counter = 0;
        stringToValue.Clear();
        valueToString.Clear();
        IsComplete = false;
    }
}
