/*
 * Reorders the day, month and year fields among their siblings on enable, following the date
 * format from Localize.Date.format.
 */
using UnityEngine;

public class OrderDateFieldsByRegionalPreference : MonoBehaviour
{
    public Transform dayField;
    public Transform monthField;
    public Transform yearField;

    const int monthSegment = 0;
    const int daySegment = 1;
    const int yearSegment = 2;

    /// <summary>
    /// Each row lists segments left to right and is indexed by the format value, so that value must
    /// be 0 to 3 or GetField throws.
    /// </summary>
    static int[][] fieldOrderings = new int[][]
    {
        new int[] { monthSegment, daySegment, yearSegment },  // ordering 0
        new int[] { daySegment,   monthSegment, yearSegment }, // ordering 1
        new int[] { yearSegment,  monthSegment, daySegment }, // ordering 2
        new int[] { yearSegment,  daySegment,   monthSegment }, // ordering 3
    };

    void OnEnable()
    {
        int order = (int)Localize.Date.format;

        // Placing right, then middle, then left gives the correct order when the three fields are
        // the only siblings. For ordering 1 from [month, year, day]: year goes last giving [month,
        // day, year], month moves to index 1 giving [day, month, year], and day is already first.
        GetRightField(order).SetAsLastSibling();
        GetMiddleField(order).SetSiblingIndex(1);
        GetLeftField(order).SetAsFirstSibling();
    }

    private Transform GetMiddleField(int fieldOrderIdx)
    {
        return GetField(fieldOrderIdx, 1);
    }

    private Transform GetLeftField(int fieldOrderIdx)
    {
        return GetField(fieldOrderIdx, 0);
    }

    private Transform GetRightField(int fieldOrderIdx)
    {
        return GetField(fieldOrderIdx, 2);
    }

    private Transform GetField(int fieldOrderIdx, int uiOrderIdx)
    {
        Transform retField = null;
        switch (fieldOrderings[fieldOrderIdx][uiOrderIdx])
        {
            case monthSegment:
                retField = monthField;
                break;
            case daySegment:
                retField = dayField;
                break;
            case yearSegment:
                retField = yearField;
                break;
        }

        return retField;
    }
}
