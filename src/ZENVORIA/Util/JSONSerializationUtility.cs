using fastJSON;
using ZENVORIA.Reflection;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace ZENVORIA.Util {
    public static class JSONSerializationUtility {

        // Make JSON string representation of the an object instance. Works with basic .NET/Unity objects.
        public static string ToJSON<T>(T obj) {
            return JSON.ToNiceJSON(obj, JSON.Parameters);
        }
        public static string ToJSON<T>(T obj, JSONParameters parameters) {
            return JSON.ToNiceJSON(obj, parameters);
        }

        // Cleanup doubling tokens
        public static string CleanupJson(string json) {
            Regex cleanupEmptyArrayExpr = new Regex(@"\[\s*\]");
            json = cleanupEmptyArrayExpr.Replace(json, @"[]");
            return json;
        }

        // Load a JSON serialized object instance into an existing instance. Link the reflection mgr.
        // !!!! will overwrite obj in memory !!!!
        // returns a string of warnings
        public static string FromJSON<T>(T target, string json) {
            return FromJSON(target, json, RehydrationFilteringMode.Any, null);
        }

        public static string FromJSON<T>(T target, string json, params Func<string, bool>[] memberNamePredicates) {
            return FromJSON(target, json, RehydrationFilteringMode.Any, memberNamePredicates);
        }

		/// <summary>
		/// The raw text is parsed first. Only when that throws is it stripped of comment blocks and
		/// parsed again, and a second failure propagates. The top level must be a JSON object,
		/// since the result is cast to a dictionary.
		/// </summary>
		public static string FromJSON<T>(T target, string json, RehydrationFilteringMode filteringMode = RehydrationFilteringMode.Any, params Func<string, bool>[] memberNamePredicates) {
		    Dictionary<string, object> dictionary;
		    try {
		        dictionary = (Dictionary<string, object>)JSON.ToObject(json, true);
		    } catch {
		        // If json contains zenvoria flavored comments, remove these before parsing
		        string strippedJson = StripZENVORIACommentsFromJSON(json);
		        
		        dictionary = (Dictionary<string, object>)JSON.ToObject(strippedJson, true);
		    }
		    
            Stopwatch convertTime = null;
            Stopwatch reflectTime = null;

            string rehydrateWarnings = RehydrateObjectFromDictionary(target, dictionary, "", convertTime, reflectTime, filteringMode, memberNamePredicates);
            
            return rehydrateWarnings;
        }

        // rehydrate a JSON (from Dictionary<string,object>) to an existing instance
        // Most duplicated because of json paths being arrays rather than single items
		public static string RehydrateObjectFromDictionary(object target, Dictionary<string, object> values) {
			return RehydrateObjectFromDictionary(target, values, "", null, null, RehydrationFilteringMode.Any, null);
		}

		public static string RehydrateObjectFromDictionary(object target, Dictionary<string, object> values, RehydrationFilteringMode filteringMode = RehydrationFilteringMode.Any, params Func<string, bool>[] predicates) {
			return RehydrateObjectFromDictionary(target, values, "", null, null, filteringMode, predicates);
		}

		/// <summary>
		/// Writes each JSON key onto the matching field or property of target. classStructure is
		/// the dotted path of the parent, so "stats" plus "health" gives "stats.health". Returns
		/// the warnings for members at this level, one per line.
		/// </summary>
		private static string RehydrateObjectFromDictionary(object target, Dictionary<string, object> values, string classStructure, Stopwatch convertTime = null, Stopwatch reflectTime = null, RehydrationFilteringMode filteringMode = RehydrationFilteringMode.Any, params Func<string, bool>[] predicates) {
            string warnings = "";
            Type targetType = target.GetType();
            bool hasPredicates = predicates != null;
            foreach (var item in values) {
                string name = item.Key;
                string memberClassName = string.IsNullOrEmpty(classStructure) ? name : string.Format("{0}.{1}", classStructure, name);
                
                // Predicates receive the dotted path. In Any mode a member is kept only when every
                // predicate returns true; in All mode one true predicate is enough. Skipping a
                // parent also skips everything below it. An empty, non-null predicate array keeps
                // all members in Any mode and skips all of them in All mode.
                if (hasPredicates) {
                    bool shouldSkip = filteringMode == RehydrationFilteringMode.Any ?
                        predicates.Any(x => !x(memberClassName)) :
                        predicates.All(x => !x(memberClassName));

                    if (shouldSkip) {
                        continue;
                    }
                }

                object value = item.Value;
                // A null helper means the type has no such member. The key is reported and the
                // rest of the JSON still loads.
                MemberInfoHelper member = reflectionCache.GetMemberHelper(targetType, name);
                object[] attributes = null;

                // check if target type supports property or field
                if (member == null) {
                    string warning = string.Format("Could not retrieve member {0} from type {1}", name, targetType.Name);
                    warnings += warning + "\n";
                    LogWarning(warning);
                    continue;
                }
                
                if (reflectTime != null) {
                    reflectTime.Start();
                }
                
                attributes = member.GetCustomAttributes(typeof(JsonIgnore), false);
                
                if (reflectTime != null) {
                    reflectTime.Stop();
                }

                // Skip members attributed with [JsonIgnore] attribute
                if (attributes != null && attributes.Length > 0) {
                    string warning = string.Format("Ignoring value [{0}] from type [{1}] because class has it marked with JsonIgnore attribute.", name, targetType.Name);
                    warnings += warning + "\n";
                    LogWarning(warning);
                    continue;
                }
                
                Dictionary<string, object> dict = value as Dictionary<string, object>;
                
                if (reflectTime != null) {
                    reflectTime.Start();
                }
                
                bool isTargetDict = member.GetMemberType().GetInterfaces().Contains(typeof(IDictionary));
                
                if (reflectTime != null) {
                    reflectTime.Stop();
                }
                
                if (dict != null && isTargetDict == false) { // If false then there's 0% chance for dictionary, if true it's either dictionary or disguised member object
                    
                    if (reflectTime != null) {
                        reflectTime.Start();
                    }
                    
                    bool isValueType = member.GetMemberType().IsValueType;
                    // For reference types the existing child is filled in place, so members
                    // missing from the JSON keep their current values.
                    object childTarget = member.GetValue(target);
                    
                    if (reflectTime != null) {
                        reflectTime.Stop();
                    }
                    
                    // A missing child is created, arrays with length 1. It must then be assigned
                    // to the parent, which is why isValueType is forced to true.
                    if (childTarget == null) {
                        if (reflectTime != null) {
                            reflectTime.Start();
                        }
                        
                        if (member.GetMemberType().IsArray) {
                            childTarget = Activator.CreateInstance(member.GetMemberType(), new object[] { 1 });
                        }
                        else {
                            childTarget = Activator.CreateInstance(member.GetMemberType());
                        }
                        
                        if (reflectTime != null) {
                            reflectTime.Stop();
                        }
                        
                        isValueType = true;
                    }
                    
                    RehydrateObjectFromDictionary(childTarget, dict, memberClassName, convertTime, reflectTime, filteringMode, predicates);

                    if (isValueType) {
                        // For value types, the childTarget contains the changes, so we must call SetValue on the parent structure (target)
                        if (reflectTime != null) {
                            reflectTime.Start();
                        }
                        
                        member.SetValue(ref target, childTarget);
                        
                        if (reflectTime != null) {
                            reflectTime.Stop();
                        }
                    }
                }
                else {
                    if (convertTime != null) {
                        convertTime.Start();
                    }

                    // Conversion errors are not caught here. One bad value stops the load, and
                    // members set before it stay changed.
                    object setObj = ConvertValue(member.GetMemberType(), value);

                    if (convertTime != null) {
                        convertTime.Stop();
                    }
                    
                    if (reflectTime != null) {
                        reflectTime.Start();
                    }
                    
                    member.SetValue(ref target, setObj);
                    
                    if (reflectTime != null) {
                        reflectTime.Stop();
                    }
                }
            }
            return warnings;
        }

        private static void LogWarning(string error) {
            Debug.LogWarning(error);
        }

        /// <summary>
        /// Turns a parsed JSON value into targetType. Null values and values already of that type
        /// come back unchanged. Nullable targets are handled as their underlying type.
        /// </summary>
        public static object ConvertValue(Type targetType, object value) {
            // nothing to see there folks
            if (value == null || targetType.IsInstanceOfType(value)) { return value; }

            // shorthand because we don't need the difference sometimes
            targetType = Nullable.GetUnderlyingType(targetType) ?? targetType;

            string valueStr = value as string;

            // enum check
            if (targetType.IsEnum) {
                // An empty enum string gives the first entry of Enum.GetValues, which is ordered
                // by underlying value, not by declaration.
                if (string.IsNullOrEmpty(valueStr)) {
                    LogWarning("Encountered empty Enum string for type " + targetType.Name);
                    return Enum.GetValues(targetType).GetValue(0);
                }
                // This runs before the comma split, so comma-separated flag names reach
                // Enum.Parse, which is case-sensitive here and also accepts numeric strings.
                return Enum.Parse(targetType, valueStr);
            }

            if (targetType == typeof(DateTime)) {
                DateTime dt;
                // Dates parse with en-US rules. A string without a zone is read as UTC and the
                // result is converted to local time. A string that fails to parse falls through to
                // the later conversions.
                if (DateTime.TryParse(valueStr, cultureInfo, DateTimeStyles.AssumeUniversal, out dt)) {
                    return dt;
                }
            }

            // guid
            if (targetType == typeof(Guid)) {
                // A Guid value that is not a string throws on this cast.
                return new Guid((string)value);
            }

            // Convert to collection.
            if (valueStr != null && valueStr.Contains(",")) {
                if (targetType.IsArray || targetType.GetInterfaces().Contains(typeof(IEnumerable))) {
                    value = new List<object>(valueStr.Split(','));
                }
            }
            // Convert to collection.
            else if (valueStr != null && targetType.IsArray) {
                // Without commas, an array target is split on whitespace, so "1 2 3" gives three
                // items and an empty string gives one empty item.
                value = new List<object>(valueStr.Split());
            }

            // collection check and parsing
            List<object> values = value as List<object>;
            if (values != null) {
                // array
                if (targetType.IsArray) {
                    Type elementType = targetType.GetElementType();
                    Array newArray = Array.CreateInstance(elementType, values.Count);
                    for (int index = 0; index < values.Count; index++) {
                        if (elementType.IsEnum) {
                            newArray.SetValue(Enum.Parse(elementType, (string)values[index]), index);
                        }
                        else if (elementType.IsPrimitive || elementType == typeof(string)) {
                            newArray.SetValue(Convert.ChangeType(values[index], elementType, NumberFormatInfo.InvariantInfo), index);
                        }
                        else if (elementType.IsArray) {
                            newArray.SetValue(ConvertValue(elementType, values[index]), index);
                        }
                        else {
                            object element = Activator.CreateInstance(elementType);
                            RehydrateObjectFromDictionary(element, (Dictionary<string, object>)values[index]);
                            newArray.SetValue(element, index);
                        }
                    }
                    return newArray;
                }

                // for dictionaries the values will be a list of dictionaries, first for the key, second, for the value
                if (targetType.GetInterfaces().Contains(typeof(IDictionary))) {
                    Type keyType = targetType.GetGenericArguments()[0];
                    Type valueType = targetType.GetGenericArguments()[1];
                    IDictionary dict = (IDictionary)Activator.CreateInstance(targetType);

                    for (int index = 0; index < values.Count; index++) {
                        Dictionary<string, object> dictValues = (Dictionary<string, object>)values[index];
                        object key = dictValues["k"];
                        object val = dictValues["v"];
                        dict.Add(ConvertValue(keyType, key), ConvertValue(valueType, val));
                    }
                    return dict;
                }
                // collection is generic (list)
                else {
                    // Any other collection is treated as an IList whose first generic argument is
                    // the element type.
                    Type elementType = targetType.GetGenericArguments().First();
                    if (elementType.IsEnum) {
                        IList entries = (IList)Activator.CreateInstance(targetType);
                        for (int index = 0; index < values.Count; index++) {
                            entries.Add(Enum.Parse(elementType, (string)values[index]));
                        }
                        return entries;
                    }
                    else if (elementType.IsPrimitive || elementType == typeof(string)) {
                        IList list = (IList)Activator.CreateInstance(targetType);
                        for (int index = 0; index < values.Count; index++) {
                            list.Add(Convert.ChangeType(values[index], elementType, NumberFormatInfo.InvariantInfo));
                        }
                        return list;
                    }
                    else {
                        IList list = (IList)Activator.CreateInstance(targetType);
                        for (int index = 0; index < values.Count; index++) {
                            object element = Activator.CreateInstance(elementType);
                            RehydrateObjectFromDictionary(element, (Dictionary<string, object>)values[index]);
                            list.Add(element);
                        }
                        return list;
                    }
                }
            }
            else if (value is IDictionary) {
                object element = Activator.CreateInstance(targetType);
                RehydrateObjectFromDictionary(element, (Dictionary<string, object>)value);
                return element;
            }

            // Uses the invariant number format, so "1.5" reads as one and a half whatever the
            // machine culture.
            return Convert.ChangeType(value, targetType, NumberFormatInfo.InvariantInfo);
        }

        public enum RehydrationFilteringMode {
            Any,    // Match any given predicate
            All     // Match all given predicates
        }

        #region Private helpers
        /// <summary>
        /// Opening tokens go into the pattern unescaped, and only the first character of each
        /// closing token is escaped. A new pair must stay a valid pattern in that form.
        /// </summary>
        private static readonly Dictionary<string, string> commentSurroundPairs = new Dictionary<string, string>{
            {"//*", "*/"},
            {"<!--", "-->"}
        };

        private static string StripZENVORIACommentsFromJSON(string json) {
            // Regex explanation (See https://regexr.com/5977e zenvoria-flavored comments for example):
            // {0}(.*?)\{1}: Match opening comment token {0}, any characters, but non-greedily -- as few characters as possible before closing token goes here
            //      \{1}: Closing comment token, its first character escaped
            // Each pair generates an expression like the above

            // Pipes: Separate groups by an "OR"
            // "((\\[^\n]|[^"\n])*)": Match everything between quotation marks on a json entry, as these are strings that could contain comments that we don't want to delete
                // See https://regexr.com/4g6cr
            // @("[^"]*")+: Verbatim string. This literal can contain double-quote marks within it, if it is prefixed with an @ sign. This regexpr matches that string
                // Regex breakdown: '@': Match hard at '@'
                                //   '(' Start of large group. Needed for the + applier on the end
                                //   '"':     Match hard the double-quote char
                                //   '[^"]*' Match any character that isn't a double-quote.
                                //   '"'     Close the double quote.
                                //   ')+'    End of the quote. Also relies on a + to signify multi-line strings, as all newline chars will get matched.
            
            string bigRegExprString = "";
            string commentGroupRegExpr = @"{0}(.*?)\{1}";
            foreach (var surroundPair in commentSurroundPairs) {
                bigRegExprString += string.Format(commentGroupRegExpr, surroundPair.Key, surroundPair.Value) + "|";
            }
            string quotePairRegExpr = @"""((\\[^\n]|[^""\n])*)""" + "|";
            string verbatimStringRegExpr = @"@(""[^""]*"")+";
            bigRegExprString += quotePairRegExpr + verbatimStringRegExpr;
            
            // Quoted and verbatim strings are matched whole, so comment tokens inside them are
            // consumed with the string and returned unchanged. Only matches that start with an
            // opening token or end with a closing token are removed.
            string result = Regex.Replace(json, bigRegExprString, me => {
                // If the group starts with a comment-opening key OR ends with a closing token, discard the group. Otherwise, return it
                
                foreach (var pair in commentSurroundPairs) {
                    if (me.Value.StartsWith(pair.Key) || me.Value.EndsWith(pair.Value)) {
                        return "";
                    }
                }

                return me.Value;
            }, RegexOptions.Singleline);

            return result;
        }
        #endregion

        #region Attributes
        private static ReflectionCache reflectionCache = ReflectionCache.Instance;
        /// <summary>
        /// A fixed culture keeps date parsing independent of the machine locale.
        /// </summary>
        private static CultureInfo cultureInfo = new CultureInfo("en-US");
        #endregion
    }
}
