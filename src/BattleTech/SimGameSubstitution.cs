using ZENVORIA.Util;
using System;
using System.Globalization;
using UnityEngine;

namespace BattleTech
{
    public class SimGameSubstitution : IJsonTemplated
    {
        public string name;
        public string value;
        public string comment;

        // returns Type for int/float/bool, null for error or string type for everything else.
        public Type GetSubstitutionValue(out string objectValue)
        {
            // Order matters. Float is tried only when there is a dot, then int, then bool. "3"
            // gives int, "3.0" gives float "3", and "true" gives bool "True".
            float floatResult = 0f;
            int intResult = 0;
            bool boolResult = false;
            objectValue = this.value;

            if (String.IsNullOrEmpty(this.value))
            {
                objectValue = null;
                return null;
            }

            if (this.value.Contains(".") && float.TryParse(this.value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out floatResult))
            {
                objectValue = floatResult.ToString(CultureInfo.InvariantCulture);
                return typeof(float);
            }
            else if (int.TryParse(this.value, out intResult))
            {
                objectValue = intResult.ToString();
                return typeof(int);
            }
            else if (bool.TryParse(this.value, out boolResult))
            {
                objectValue = boolResult.ToString();
                return typeof(bool);
            }
            return typeof(string);
        }

        // returns Type for int/float stored as string or string for everything else.
        public static string GetTypeString(object value)
        {
            // this differs from get with null not being an error, but a string.

            if (value == null)
            {
                return (typeof(string)).ToString();
            }

            string objectValue = value.ToString();
            if (String.IsNullOrEmpty(objectValue))
            {
                return (typeof(string)).ToString();
            }

            // 1.5 gives System.Single and 7 gives System.Int32. "true" gives System.String, since
            // bool is not checked here.
            int intResult = 0;
            float floatResult = 0f;

            if (objectValue.Contains(".") && float.TryParse(objectValue, out floatResult))
            {
                return (typeof(float)).ToString();
            }
            else if (int.TryParse(objectValue, out intResult))
            {
                return (typeof(int)).ToString();
            }
            
            return (typeof(string)).ToString();
        }

        // Throws Exception if it can't parse the value.
        public int GetInt()
        {
            return int.Parse(this.value);
        }

        // Throws Exception if it can't parse the value.
        public float GetFloat()
        {
            return float.Parse(this.value, CultureInfo.InvariantCulture.NumberFormat);
        }

        // Throws Exception if it can't parse the value.
        public bool GetBool()
        {
            // Accepts only true or false in any letter case; "1" or "yes" throw.
            return bool.Parse(this.value);
        }

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<SimGameSubstitution>(this);
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<SimGameSubstitution>(this, json);
        }

        public string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<SimGameSubstitution>(new SimGameSubstitution());
        }
    }
}
